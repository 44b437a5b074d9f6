/*
 * Tests that settings pages refuse bad input and leave the stored data unchanged. The pages
 * covered are profile, tax, advanced, data and referral. Each test completes the page's steps,
 * waits for its refusal or a cancelled dialog, gives a late request time to arrive, and then reads
 * the server through the service clients.
 */
using Bunit;
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.Tests.Support;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Settings, the mistakes their pages refuse.</summary>
public class SettingsErrorTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Profile_refuses_a_malformed_email_and_keeps_the_old_one()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var app = program.RenderApp("/individual/settings");
        app.WaitForText("BASIC INFORMATION");
        // Waits until the store holds this user's individual id, so the form works on loaded data.
        app.WaitForAssertion(() => Assert.Equal(program.User.IndividualId, program.State<IndividualState>().IndividualId), Ui.Patience);

        // The second Change is the email's; the page awaits the modal in the handler.
        _ = app.FindAll("button").Where(b => b.TextContent.Trim() == "Change").ElementAt(1).ClickAsync(new MouseEventArgs());
        app.WaitForAssertion(() => app.Find("input[placeholder='Desired email']"), Ui.Patience);
        // The doubled @ makes the address malformed.
        app.Find("input[placeholder='Desired email']").Input("ada@@example.com");
        app.Click("Save");

        app.WaitForText("Email provided is not a proper email address");
        // Gives any save that slipped through time to reach the server before the stored email is
        // read.
        await Task.Delay(500);
        // The modal is still open after the refusal.
        Assert.Contains("Change Email", app.Text());
        var stored = await new UserServiceClient(program.User.Http).GetIndividualAsync(program.User.IndividualId!.Value);
        Assert.Equal(program.User.Email, stored.Email);
    }

    [Fact]
    public async Task Tax_asks_before_unfreezing_and_cancelling_keeps_the_year_frozen()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        await program.User.ImportCsvAsync("2024-01-10T10:00:00Z,buy,BTC,2,20000,0,bought");
        var reports = new ReportServiceClient(program.User.Http);
        var individualId = program.User.IndividualId!.Value;
        // Year 2024 is frozen through the report service before the page loads.
        await reports.EditIndividualReportConfigurationAsync(individualId, new UpdateUserReportSettingsCommand { FrozenReportYear = 2024 });
        var app = program.RenderApp("/individual/settings/tax");

        // Picking the frozen year's option again is how it is unfrozen: the page asks first.
        app.WaitForText("can no longer change. 2024 Tax Report");
        app.Click("2024 Tax Report");
        app.WaitForText("Unfreeze/Unlock reports");
        app.Click("Cancel");

        app.WaitForAssertion(() => Assert.DoesNotContain("Unfreeze/Unlock reports", app.Text()), Ui.Patience);
        // After cancelling, both Save and Reset are disabled, so no change is left pending on the
        // page.
        Assert.Equal(2, app.FindAll("button").Count(b => b.TextContent.Trim() is "Save" or "Reset" && b.HasAttribute("disabled")));
        Assert.Equal(2024, (await reports.GetIndividualReportConfigurationAsync(individualId)).FrozenReportYear);
    }

    [Fact]
    public async Task Advanced_refuses_a_custom_asset_with_an_address_but_no_blockchain()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var app = program.RenderApp("/individual/settings/advanced");
        app.WaitForAssertion(() => Assert.False(app.FindAll("button").Single(b => b.TextContent.Trim() == "Add Asset").HasAttribute("disabled")), Ui.Patience);
        app.Click("Add Asset");
        app.WaitForAssertion(() => app.Find("input[placeholder='Symbol...']"), Ui.Patience);

        app.Find("input[placeholder='Symbol...']").Input("MYT");
        app.Find("input[placeholder='Name...']").Input("My Token");
        // An address is typed without choosing a blockchain, and that combination triggers the
        // validation message.
        app.Find("input[placeholder='Address...']").Input("0x1234567890abcdef");

        app.WaitForText("Please select the blockchain if you provide a contract address");
        // Several buttons can read "Save", so the dialog's one is taken as the last.
        var save = app.FindAll("button").Last(b => b.TextContent.Trim() == "Save");
        Assert.True(save.HasAttribute("disabled"));
        // The disabled button is clicked anyway, and the wait after it lets any request reach the
        // server before the check.
        save.Click();
        await Task.Delay(500);
        Assert.Empty(await new AssetServiceClient(program.User.Http).GetUserScopedAssetsAsync(program.User.IndividualId!.Value));
    }

    [Fact]
    public async Task Data_keeps_the_transactions_when_the_delete_is_cancelled()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        await program.User.ImportCsvAsync("2024-01-10T10:00:00Z,buy,BTC,2,20000,0,bought");
        var transactions = new TransactionsServiceClient(program.User.Http);
        var app = program.RenderApp("/individual/settings/data");

        // The first Delete is the transactions row's; the dialog's Cancel backs out.
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll("button").Count(b => b.TextContent.Trim() == "Delete")), Ui.Patience);
        app.FindAll("button").First(b => b.TextContent.Trim() == "Delete").Click();
        app.WaitForText("Deleting transactions history is permanent");
        app.Click("Cancel");

        app.WaitForAssertion(() => Assert.DoesNotContain("Deleting transactions history is permanent", app.Text()), Ui.Patience);
        // Waits a second so a delete that ran anyway would have had time to empty the ledger.
        await Task.Delay(1000);
        Assert.NotEmpty(await transactions.GetDistinctAssetsAsync(program.User.IndividualId!.Value));
    }

    [Fact]
    public async Task Referral_refuses_a_malformed_invite_email_and_sends_nothing()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var userId = program.User.UserId.ToString();
        // Stores a first and last name so the invite form does not ask for them.
        await new UserServiceClient(program.User.Http).EditIndividualAsync(program.User.IndividualId!.Value, new EditIndividualCommand { FirstName = "Ada", LastName = "Lovelace" });
        var app = program.RenderApp("/individual/settings/referral");
        app.WaitForText("INVITE FRIENDS AND EARN");
        // Opened before the name has loaded, the form would ask for a name.
        app.WaitForAssertion(() => Assert.Equal("Ada", program.State<IndividualState>().FirstName), Ui.Patience);

        app.Click("Invite friends - Get up to $100+");
        app.WaitForAssertion(() => app.Find("textarea[placeholder='Enter email addresses']"), Ui.Patience);
        // The trailing comma follows a single address made malformed by its doubled @.
        app.Find("textarea[placeholder='Enter email addresses']").Input("friend@@example.com,");
        app.Click("Send Invites");

        app.WaitForText("One or more email addresses are invalid");
        await Task.Delay(500);
        // The promoter's only promotion must show zero leads, so no invite was recorded.
        Assert.Equal(0, (await new BillingServiceClient(program.User.Http).GetPromoterAsync(userId)).Promotions.Single().LeadsCount);
    }
}
