/*
 * Tests deleting the transaction history from the data settings page. The page's Delete button
 * opens a confirmation dialog, and the dialog's own Delete carries out the removal. With
 * transactions present the ledger is polled until it is empty; with none, the page says none were
 * found.
 */
using Bunit;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Settings, data.</summary>
public class SettingsDataTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Deleting_transactions_after_confirming_empties_the_ledger()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        await program.User.ImportCsvAsync("2024-01-10T10:00:00Z,buy,BTC,2,20000,0,bought");
        var transactions = new TransactionsServiceClient(program.User.Http);
        var individualId = program.User.IndividualId!.Value;
        Assert.NotEmpty(await transactions.GetDistinctAssetsAsync(individualId));
        var app = program.RenderApp("/individual/settings/data");

        // The first Delete is the transactions row's; the dialog's own Delete confirms.
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll("button").Count(b => b.TextContent.Trim() == "Delete")), Ui.Patience);
        app.FindAll("button").First(b => b.TextContent.Trim() == "Delete").Click();
        app.WaitForText("Deleting transactions history is permanent");
        // With the dialog open, the confirming Delete is the one whose grandparent contains the
        // confirmation question.
        app.FindAll("button").Single(b => b.TextContent.Trim() == "Delete"
            && b.ParentElement!.ParentElement!.TextContent.Contains("Are you sure you want to continue?")).Click();

        // The removal finishes on the server after the click, so the distinct assets are polled
        // every 100 ms, at most 100 times.
        for (var i = 0; i < 100 && (await transactions.GetDistinctAssetsAsync(individualId)).Count > 0; i++)
            await Task.Delay(100);
        Assert.Empty(await transactions.GetDistinctAssetsAsync(individualId));
    }

    [Fact]
    public async Task Deleting_transactions_when_there_are_none_says_none_were_found()
    {
        // Nothing is imported, so the ledger is already empty when the delete is confirmed.
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var app = program.RenderApp("/individual/settings/data");

        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll("button").Count(b => b.TextContent.Trim() == "Delete")), Ui.Patience);
        app.FindAll("button").First(b => b.TextContent.Trim() == "Delete").Click();
        app.WaitForText("Deleting transactions history is permanent");
        app.FindAll("button").Single(b => b.TextContent.Trim() == "Delete"
            && b.ParentElement!.ParentElement!.TextContent.Contains("Are you sure you want to continue?")).Click();

        app.WaitForText("No transactions found.");
    }
}
