using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Job 12: settings, profile.</summary>
public class SettingsProfileTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Changing_the_name_stores_it_and_tells_the_user()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var users = new UserServiceClient(program.User.Http);
        await users.UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        var app = program.RenderApp("/individual/settings");

        app.WaitForText("BASIC INFORMATION");
        app.WaitForAssertion(() => Assert.Equal(program.User.IndividualId, program.State<IndividualState>().IndividualId), Ui.Patience);
        // The first Change is the name's (the second the email's); the page awaits the modal in the handler.
        _ = app.FindAll("button").First(b => b.TextContent.Trim() == "Change").ClickAsync(new MouseEventArgs());
        app.WaitForAssertion(() => app.Find("input[placeholder='User First Name']"), Ui.Patience);
        app.Find("input[placeholder='User First Name']").Input("Ada");
        app.Find("input[placeholder='User Last Name']").Input("Lovelace");
        app.Click("Save");

        app.WaitForText("Your name has been updated");
        var stored = await users.GetIndividualAsync(program.User.IndividualId!.Value);
        Assert.Equal(("Ada", "Lovelace"), (stored.FirstName, stored.LastName));
    }

    [Fact]
    public async Task Turning_require_sso_off_with_the_password_enables_password_sign_in()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var users = new UserServiceClient(program.User.Http);
        var userId = program.User.UserId.ToString();
        await program.User.Http.GetAsync("/bff/connect-external-auth?provider=Google");
        await users.RequireSsoAsync(userId, true, new RequireSsoCommand { Password = "secret" });
        var app = program.RenderApp("/individual/settings");
        app.WaitForText("Connected");

        // The user has a password, so the modal asks for it without a confirmation.
        await program.Renderer.Dispatcher.InvokeAsync(() => { _ = app.Find("input.peer").ChangeAsync(new ChangeEventArgs { Value = false }); });
        app.WaitForAssertion(() => app.Find("input[type=password]"), Ui.Patience);
        app.Find("input[type=password]").Input("secret");
        app.Click("Confirm");

        for (var i = 0; i < 50 && !(await users.GetAuthenticationMethodsAsync(userId)).PasswordLoginStatus.Enabled; i++)
            await Task.Delay(200);
        Assert.True((await users.GetAuthenticationMethodsAsync(userId)).PasswordLoginStatus.Enabled);
    }
}
