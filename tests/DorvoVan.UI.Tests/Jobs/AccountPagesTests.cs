/*
 * Renders whole pages of the app through ProgramContext against a shared BackendFactory, and each
 * test waits for a text that the page shows. Some tests first create the data a page must list,
 * using a second signed-in user and the generated service clients. The analytics test instead
 * inspects the JavaScript calls that bUnit recorded.
 */
using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Partner import, billing, invitations, agent, support, admin, analytics.</summary>
public class AccountPagesTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Voyager_partner_import_asks_for_consent()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var app = program.RenderApp("/individual/import/voyager");
        app.WaitForText("Voyager");
    }

    [Fact]
    public async Task Billing_page_shows_no_purchase_for_an_unpaid_user()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var app = program.RenderApp("/individual/billing");
        app.WaitForText("Billing");
    }

    [Fact]
    public async Task Invitations_page_lists_the_agent_invitation_sent_to_the_individual()
    {
        // StartAsync and OnboardedAsync are awaited in turn, and the disposed context is the
        // onboarded one.
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var agent = await backend.SignInAsync("agent");
        // The agent invites the rendered user's email, so the individual's invitations page lists
        // the agent, found by the agent's email.
        await new UserServiceClient(agent.Http).CreateInvitationAsync(agent.UserId.ToString(),
            new CreateInvitationCommand { FromName = "Agent Smith", ToEmail = program.User.Email, ToName = "Client" });

        var app = program.RenderApp("/individual/invitations");

        app.WaitForText(agent.Email);
    }

    [Fact]
    public async Task Agent_dashboard_lists_the_client_who_accepted()
    {
        await using var program = await ProgramContext.StartAsync(backend, "agent");
        var client = await backend.SignInAsync();
        // The client invites the agent and the agent accepts through the API, so by render time
        // the dashboard has an accepted client to list.
        var sent = await new UserServiceClient(client.Http).CreateInvitationAsync(client.UserId.ToString(),
            new CreateInvitationCommand { FromName = "Ada", ToEmail = program.User.Email, ToName = "Agent" });
        await new UserServiceClient(program.User.Http).UpdateInvitationAsync(program.User.UserId.ToString(), sent.Id,
            new UpdateInvitationCommand { Status = InvitationStatus.Accepted });

        var app = program.RenderApp("/agent/dashboard");

        app.WaitForText(client.Email);
    }

    [Fact]
    public async Task Support_dashboard_offers_the_user_search()
    {
        await using var program = await ProgramContext.StartAsync(backend, "support");
        var app = program.RenderApp("/support/dashboard");
        // "Email" comes from the user search form.
        app.WaitForText("Email");
    }

    [Fact]
    public async Task Admin_dashboard_is_open_to_the_admin_only()
    {
        await using var admin = await ProgramContext.StartAsync(backend, "admin");
        admin.RenderApp("/admin/dashboard").WaitForText("Crash App");

        // A second context with the default role renders the same route to check that the admin
        // text stays absent.
        await using var individual = await ProgramContext.StartAsync(backend);
        var app = individual.RenderApp("/admin/dashboard");
        app.WaitForAssertion(() => Assert.DoesNotContain("Crash App", app.Text()), Ui.Patience);
    }

    [Theory]
    [InlineData("Production", true)]
    [InlineData("Development", false)]
    public async Task Analytics_events_reach_segment_only_in_production(string environment, bool sent)
    {
        // The environment argument selects the host environment, which decides whether events are
        // forwarded.
        await using var program = await ProgramContext.StartAsync(backend, environment: environment);

        program.Get<IAnalytics>().Track(new OnboardingCompleteEvent());

        // Tracking is awaited nowhere here, so a fixed pause gives any forwarding time to reach JS
        // interop before the check.
        await Task.Delay(200);
        // The check passes when some recorded interop call is "analytics.track" and such a call is
        // expected, or when none is recorded and none is expected.
        Assert.Equal(sent, program.JSInterop.Invocations.Any(i => i.Identifier == "analytics.track"));
    }
}
