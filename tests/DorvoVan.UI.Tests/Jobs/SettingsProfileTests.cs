using Bunit;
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
}
