/*
 * Runs end-to-end checks of the individual settings page, each starting a fresh program against
 * the shared backend fixture and driving the rendered app through bUnit. The first test edits the
 * name and then walks through the delete-account confirmation. It checks the stored name through
 * the user service client and the session through GET /bff/user. The other two tests connect a
 * Google login, require SSO, and then switch it off with the password. One checks password sign-in
 * at the service, the other in UserState.
 */
using System.Net;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Settings, profile.</summary>
public class SettingsProfileTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Changing_the_name_stores_it_and_deleting_the_account_closes_it()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var users = new UserServiceClient(program.User.Http);
        // The account is marked as no longer needing onboarding before the page renders, so the
        // settings route itself is what gets rendered.
        await users.UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        var app = program.RenderApp("/individual/settings");

        app.WaitForText("BASIC INFORMATION");
        // Nothing is clicked until IndividualState carries the signed-in user's individual id, the
        // same id the stored name is later read back with.
        app.WaitForAssertion(() => Assert.Equal(program.User.IndividualId, program.State<IndividualState>().IndividualId), Ui.Patience);
        // The first Change is the name's (the second the email's); the page awaits the modal in the handler.
        _ = app.FindAll("button").First(b => b.TextContent.Trim() == "Change").ClickAsync(new MouseEventArgs());
        // The click's task was discarded, so the test polls for the first-name input that the
        // opened modal renders.
        app.WaitForAssertion(() => app.Find("input[placeholder='User First Name']"), Ui.Patience);
        app.Find("input[placeholder='User First Name']").Input("Ada");
        app.Find("input[placeholder='User Last Name']").Input("Lovelace");
        app.Click("Save");

        app.WaitForText("Your name has been updated");
        // Reading the individual back through the service proves the name was stored, not only
        // shown.
        var stored = await users.GetIndividualAsync(program.User.IndividualId!.Value);
        Assert.Equal(("Ada", "Lovelace"), (stored.FirstName, stored.LastName));

        // Delete Account asks first: Cancel keeps the account, Delete closes it and ends the session.
        app.Click("Delete");
        app.WaitForText("Delete My Account");
        app.Click("Cancel");
        app.WaitForAssertion(() => Assert.DoesNotContain("Delete My Account", app.Text()), Ui.Patience);
        // While the session is alive, GET /bff/user answers 200 OK, so Cancel left the account
        // signed in.
        Assert.Equal(HttpStatusCode.OK, (await program.User.Http.GetAsync("/bff/user")).StatusCode);
        app.Click("Delete");
        app.WaitForText("Delete My Account");
        // The modal's Delete comes before the page's in the markup.
        await program.Press(() => app.FindAll("button").First(b => b.TextContent.Trim() == "Delete"));
        app.WaitForText("Your account has been scheduled for deletion");
        // The same client now gets 401, so deleting also ended the session.
        Assert.Equal(HttpStatusCode.Unauthorized, (await program.User.Http.GetAsync("/bff/user")).StatusCode);
    }

    [Fact]
    public async Task Turning_require_sso_off_with_the_password_enables_password_sign_in()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var users = new UserServiceClient(program.User.Http);
        var userId = program.User.UserId.ToString();
        await program.User.Http.GetAsync("/bff/connect-external-auth?provider=Google");
        // Connecting Google first and then requiring SSO with the password sets up the state the
        // page's toggle turns off.
        await users.RequireSsoAsync(userId, true, new RequireSsoCommand { Password = "secret" });
        var app = program.RenderApp("/individual/settings");
        app.WaitForText("Connected");

        // The user has a password, so the modal asks for it without a confirmation.
        await program.Renderer.Dispatcher.InvokeAsync(() => { _ = app.Find("input.peer").ChangeAsync(new ChangeEventArgs { Value = false }); });
        app.WaitForAssertion(() => app.Find("input[type=password]"), Ui.Patience);
        app.Find("input[type=password]").Input("secret");
        app.Click("Confirm");

        // Polls the service up to 50 times, 200 ms apart (about 10 s), until password login reads
        // enabled; the assert after the loop fails with the last read if it never does.
        for (var i = 0; i < 50 && !(await users.GetAuthenticationMethodsAsync(userId)).PasswordLoginStatus.Enabled; i++)
            await Task.Delay(200);
        Assert.True((await users.GetAuthenticationMethodsAsync(userId)).PasswordLoginStatus.Enabled);
    }

    [Fact]
    public async Task Turning_require_sso_off_shows_password_sign_in_as_enabled()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        await program.User.Http.GetAsync("/bff/connect-external-auth?provider=Google");
        await new UserServiceClient(program.User.Http).RequireSsoAsync(program.User.UserId.ToString(), true, new RequireSsoCommand { Password = "secret" });
        var app = program.RenderApp("/individual/settings");
        app.WaitForText("Connected");
        // The store must first show password sign-in off, so a later true can only come from the
        // toggle.
        app.WaitForAssertion(() => Assert.False(program.State<UserState>().PasswordEnabled), Ui.Patience);

        await program.Renderer.Dispatcher.InvokeAsync(() => { _ = app.Find("input.peer").ChangeAsync(new ChangeEventArgs { Value = false }); });
        app.WaitForAssertion(() => app.Find("input[type=password]"), Ui.Patience);
        app.Find("input[type=password]").Input("secret");
        app.Click("Confirm");

        app.WaitForAssertion(() => Assert.True(program.State<UserState>().PasswordEnabled), Ui.Patience);
    }
}
