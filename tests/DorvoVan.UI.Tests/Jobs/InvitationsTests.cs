/*
 * Follows invitations between an individual and an agent, each signed in with their own
 * HttpClient. It checks that accepting in the page is stored, that an agent who closed its account
 * no longer shows access, and that a malformed invitation link shows an error.
 */
using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Invitations.</summary>
public class InvitationsTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Individual_accepts_an_agents_invitation_and_the_acceptance_is_stored()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var users = new UserServiceClient(program.User.Http);
        var userId = program.User.UserId.ToString();
        // Onboarding is marked done before the invitations page renders.
        await users.UpdateUserStateAsync(userId, new UpdateUserStateCommand { RequiresOnboarding = false });
        var agent = await backend.SignInAsync("agent");
        await new UserServiceClient(agent.Http).CreateInvitationAsync(agent.UserId.ToString(),
            new CreateInvitationCommand { FromName = "Tax Pro", ToEmail = program.User.Email, ToName = "Client" });

        var app = program.RenderApp("/individual/invitations");
        app.WaitForText("Tax Professional Access");
        // Accept saves in the background, so the store is polled below.
        app.Click("Accept");

        // Polls up to 50 times, 100 ms apart, about five seconds, and stops as soon as the single
        // invitation reads Accepted.
        for (var i = 0; i < 50 && (await users.GetInvitationsAllAsync(userId, null!)).Single().Status != InvitationStatus.Accepted; i++)
            await Task.Delay(100);
        Assert.Equal(InvitationStatus.Accepted, (await users.GetInvitationsAllAsync(userId, null!)).Single().Status);
    }

    [Fact]
    public async Task An_agent_that_closed_its_account_no_longer_has_access()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var users = new UserServiceClient(program.User.Http);
        var userId = program.User.UserId.ToString();
        await users.UpdateUserStateAsync(userId, new UpdateUserStateCommand { RequiresOnboarding = false });
        var agent = await backend.SignInAsync("agent");
        var agentUsers = new UserServiceClient(agent.Http);
        var invitation = await agentUsers.CreateInvitationAsync(agent.UserId.ToString(),
            new CreateInvitationCommand { FromName = "Tax Pro", ToEmail = program.User.Email, ToName = "Client" });
        // The individual accepts through the API and the agent then closes its account, so the
        // page must drop that access.
        await users.UpdateInvitationAsync(userId, invitation.Id, new UpdateInvitationCommand { Status = InvitationStatus.Accepted });
        await agentUsers.CloseAccountAsync(agent.UserId.ToString());

        // The empty page (no one has access) offers to invite a tax professional.
        var app = program.RenderApp("/individual/invitations");
        app.WaitForText("Invite Tax Professional");
    }

    [Fact]
    public async Task An_invitation_link_with_a_malformed_id_shows_the_error_instead_of_loading()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });

        // "1234" is not a proper invitation id, so loading fails at once.
        var app = program.RenderApp("/invitations/accept?invitationId=1234&token=abc");

        app.WaitForText("There was an error retrieving this invitation.");
    }
}
