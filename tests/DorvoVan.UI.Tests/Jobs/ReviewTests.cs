/*
 * Tests the review page's count of transactions to review. A sale with no purchase before it gives
 * one Missing Cost Basis item. A fiat purchase added before the same kind of sale leaves none, and
 * the purchase is not returned as a negative-balance warning.
 */
using Bunit;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Review.</summary>
public class ReviewTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task A_sale_without_a_purchase_is_shown_as_missing_cost_basis()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        // 0.2 BTC sold at 61,000 with the sixth column left empty and no purchase of BTC.
        await program.User.ImportCsvAsync("2024-03-01T09:30:00Z,sell,BTC,0.2,61000,,Sold before any buy");

        var app = program.RenderApp("/individual/review");

        // Allows 40 seconds for the import and the warnings to reach the page.
        await app.WaitForMarkupAsync(program, "Missing Cost Basis", TimeSpan.FromSeconds(40));
        Assert.Contains("To Review (1)", app.Markup);
    }

    [Fact]
    public async Task A_fiat_buy_added_before_the_sale_leaves_nothing_to_review()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        // The import returns the account it created, and the manual purchase is added to that
        // account.
        var (account, _) = await program.User.ImportCsvAsync("2024-03-01T09:30:00Z,sell,SOL,3,100,,Sold before any buy");
        // A month before the sale, 270 USD leave and 3 SOL arrive, so each SOL cost 90 and the
        // later sale of 3 SOL is covered.
        var fiatBuy = await program.User.AddTransactionAsync(account.Id, "2024-02-01T09:00:00Z", Classifications.FiatBuy, ("USD", -270), ("SOL", 3));

        var app = program.RenderApp("/individual/review");

        // USD is money: it needs no price and no cost basis, and it prices the SOL bought.
        await program.WaitForAsync(() => Assert.Equal(LoadingValue.Loaded, program.State<TransactionWarningsState>().LoadingValue), TimeSpan.FromSeconds(40));
        await app.WaitForMarkupAsync(program, "To Review (0)", Ui.Patience);
        // Nor is it a warning to jump to: USD below zero is no negative balance.
        var warnings = await new TransactionsServiceClient(program.User.Http).SearchTransactionsAsync(program.User.IndividualId!.Value,
            new SearchTransactionsQuery { WarningTypes = [WarningTypes.MinNegativeBalances] });
        // The id compared here is the one returned when the purchase was added.
        Assert.DoesNotContain(warnings.TransactionsList, t => t.Transaction.Id == fiatBuy);
    }
}
