/*
 * Drives the agent's dashboard and settings pages: the invitation form, filled by FillInvite, and
 * account deletion. Each result is then checked against the backend with the user's own
 * HttpClient.
 */
using System.Net;
using AngleSharp.Dom;
using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Agent.</summary>
public class AgentTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Inviting_a_client_stores_the_invitation_and_tells_the_agent()
    {
        await using var program = await ProgramContext.StartAsync(backend, "agent");
        var app = program.RenderApp("/agent/dashboard");

        // FillInvite opens the modal, fills all three fields and submits.
        FillInvite(app, "client@example.com");

        app.WaitForText("Invite successfully sent");
        // The stored invitations are read back from the service to confirm that the page really
        // saved one.
        var invitations = await new UserServiceClient(program.User.Http).GetInvitationsAllAsync(program.User.UserId.ToString(), null!);
        Assert.Equal("client@example.com", Assert.Single(invitations).ToEmail);
    }

    [Fact]
    public async Task An_invalid_client_email_is_refused_and_nothing_is_stored()
    {
        await using var program = await ProgramContext.StartAsync(backend, "agent");
        var app = program.RenderApp("/agent/dashboard");

        FillInvite(app, "not-an-email");

        // The modal title stays shown because validation keeps it open.
        app.WaitForAssertion(() => Assert.Contains("Invite Your Client", app.Text()), Ui.Patience);
        // The pause lets a late save or close show up before the second check and the empty store
        // assertion.
        await Task.Delay(500);
        Assert.Contains("Invite Your Client", app.Text());
        Assert.Empty(await new UserServiceClient(program.User.Http).GetInvitationsAllAsync(program.User.UserId.ToString(), null!));
    }

    [Fact]
    public async Task Deleting_the_account_closes_it_and_ends_the_session()
    {
        await using var program = await ProgramContext.StartAsync(backend, "agent");
        var app = program.RenderApp("/agent/settings");

        // The page's Delete only opens the confirmation modal.
        app.Click("Delete");
        app.WaitForText("Delete My Account");
        // The modal's Delete comes before the page's in the markup.
        await program.Press(() => app.FindAll("button").First(b => b.TextContent.Trim() == "Delete"));

        app.WaitForText("Your account has been scheduled for deletion");
        // After deletion the user's own client gets 401 from bff/user, showing that the session
        // ended.
        Assert.Equal(HttpStatusCode.Unauthorized, (await program.User.Http.GetAsync("/bff/user")).StatusCode);
    }

    [Fact]
    public async Task Inviting_oneself_is_refused_with_the_services_message()
    {
        await using var program = await ProgramContext.StartAsync(backend, "agent");
        var app = program.RenderApp("/agent/dashboard");

        FillInvite(app, program.User.Email);

        // The refusal comes from the service, not from form validation, since the email is well
        // formed.
        app.WaitForText("You cannot invite yourself.");
    }

    /// <summary>
    /// Labels are matched by their trimmed text, so the modal must be open before any field is
    /// filled.
    /// </summary>
    private static void FillInvite(IRenderedComponent<App> app, string clientEmail)
    {
        app.Click("Invite Client");
        app.WaitForText("Invite Your Client");
        Labelled(app, "Your Name").Input("Agent Smith");
        Labelled(app, "Client Name").Input("Client One");
        Labelled(app, "Client Email").Input(clientEmail);
        app.Click("Send Invite");
    }

    /// <summary>
    /// Takes the last label with this exact text and climbs to the first ancestor that holds an
    /// input. It throws if no label matches, or if the climb reaches the root without finding one.
    /// </summary>
    private static IElement Labelled(IRenderedComponent<App> app, string label)
    {
        var element = app.FindAll("label").Last(l => l.TextContent.Trim() == label);
        while (element.QuerySelector("input") is null)
            element = element.ParentElement!;
        return element.QuerySelector("input")!;
    }
}
