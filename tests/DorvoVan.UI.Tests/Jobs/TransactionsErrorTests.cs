/*
 * Checks that transaction screens refuse bad input. The cases are a new transaction with no
 * account, a classification with no type picked, a non-numeric historical price, and clearing
 * balance report filters before an asset is chosen. Each test onboards, imports a CSV row and
 * renders a page. Buttons are pressed inside a named component through the Button and Save
 * helpers. Both the markup and what the backend still stores are then checked, so each refusal is
 * shown to leave the data unchanged.
 */
using AngleSharp.Dom;
using Bunit;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides.WarningAsides;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionsControls;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingHistoricalPrice;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Pages;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.Tests.Support;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Xunit;
using BalanceReportFiltersDrawer = DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.TransactionsList.TransactionFiltersDrawer.TransactionFiltersDrawer;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>What the transaction pages refuse.</summary>
public class TransactionsErrorTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    /// <summary>
    /// The first load of a transaction list gets a longer wait than Ui.Patience.
    /// </summary>
    private static readonly TimeSpan ListPatience = TimeSpan.FromSeconds(40);

    [Fact]
    public async Task A_new_transaction_without_its_source_account_is_refused()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await program.OnboardedAsync();
        await program.User.ImportCsvAsync("2024-01-05T10:00:00Z,buy,BTC,0.5,42000,,First purchase");
        var app = program.RenderApp("/individual/transactions");
        // "All (1)" shows once the imported row is counted, so the page is ready for the Add
        // button.
        await app.WaitForMarkupAsync(program, "All (1)", ListPatience);

        // Scoping the lookup to the Transactions component keeps a button with the same label
        // elsewhere from being pressed.
        await program.Press(() => Button<Transactions>(app, "Add Transaction"));
        await app.WaitForMarkupAsync(program, "Create Transaction", Ui.Patience);
        await program.Press(() => Save<AddTransactionContent>(app));

        await app.WaitForMarkupAsync(program, "Account is required.", Ui.Patience);
        // After the refusal, Save is disabled as well as the error text being shown.
        Assert.True(await Disabled(program, () => Save<AddTransactionContent>(app)));
        var stored = await new TransactionsServiceClient(program.User.Http).SearchTransactionsAsync(program.User.IndividualId!.Value, new SearchTransactionsQuery());
        // The one stored row is still the imported purchase: nothing was added.
        Assert.Equal("First purchase", Assert.Single(stored.TransactionsList).Transaction.Description);
    }

    [Fact]
    public async Task A_classification_cannot_be_saved_before_a_type_is_picked()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await program.OnboardedAsync();
        await program.User.ImportCsvAsync("2024-02-01T08:00:00Z,deposit,ETH,2,2300,,Incoming");
        var app = program.RenderApp("/individual/classify");
        await app.WaitForMarkupAsync(program, "All (1)", ListPatience);

        // Opens the row menu by pressing the first element in TransactionMenuAside that carries a
        // Blazor click handler.
        await program.Press(() => app.FindComponent<TransactionMenuAside>().Find("[blazor\\:onclick]"));
        app.Click("Change classification");
        await app.WaitForMarkupAsync(program, "Select your transaction type:", Ui.Patience);
        // With no type picked, Save is disabled; it is pressed anyway to prove the press changes
        // nothing.
        Assert.True(await Disabled(program, () => Save<SaveClassificationButton>(app)));
        await program.Press(() => Save<SaveClassificationButton>(app));

        var stored = await new TransactionsServiceClient(program.User.Http).SearchTransactionsAsync(program.User.IndividualId!.Value, new SearchTransactionsQuery());
        // The stored classification is still Deposit, the type the CSV row was imported with.
        Assert.Equal(Classifications.Deposit.Value, Assert.Single(stored.TransactionsList).Transaction.Classification.Identifier);
    }

    [Fact]
    public async Task A_missing_historical_price_that_is_no_number_is_refused()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await program.OnboardedAsync();
        // The empty price column leaves the deposit without a historical price, which the review
        // page flags.
        await program.User.ImportCsvAsync("2024-02-01T08:00:00Z,deposit,ETH,2,,,No price");
        var app = program.RenderApp("/individual/review");
        await app.WaitForMarkupAsync(program, "Missing Historical Price. Click to review.", ListPatience);
        // The price form reads the asset once it opens: the user clicks once the list has its assets.
        for (var i = 0; i < 100 && !program.State<AssetsState>().Assets.ContainsKey("ETH"); i++)
            await Task.Delay(100);

        await program.Press(() => app.FindComponent<MissingHistoricalPriceWarningAside>().Find("button"));
        await app.WaitForMarkupAsync(program, "Historical Price (USD) for ETH", Ui.Patience);
        Assert.True(await Disabled(program, () => Save<MissingHistoricalPriceForm>(app)));
        // The non-numeric text goes in through the input event; the task is discarded so the
        // dispatcher call returns at once.
        await program.Renderer.Dispatcher.InvokeAsync(() => { _ = app.Find("input[placeholder='Historical price']").InputAsync(new ChangeEventArgs { Value = "abc" }); });
        await program.Press(() => Save<MissingHistoricalPriceForm>(app));

        await app.WaitForMarkupAsync(program, "Historical Price must be a valid positive number", Ui.Patience);
        // Save stays disabled after the validation message appears.
        Assert.True(await Disabled(program, () => Save<MissingHistoricalPriceForm>(app)));
        var warnings = await new TransactionsServiceClient(program.User.Http).TransactionsWarningsAsync(program.User.IndividualId!.Value);
        // The single missing-price warning still lists only ETH, so no price was saved.
        Assert.Equal(["ETH"], Assert.Single(warnings.HistoricalPriceWarningItems).AssetIds);
    }

    [Fact]
    public async Task Clearing_the_balance_report_filters_before_an_asset_is_picked_asks_for_an_asset()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await program.OnboardedAsync();
        await program.User.ImportCsvAsync("2024-01-10T10:00:00Z,buy,BTC,3,20000,0,bought");
        var app = program.RenderApp("/individual/asset-balance-report");
        app.WaitForText("Asset Balance Report");

        // The filters drawer is opened and Clear All pressed before any asset has been picked.
        await program.Press(() => Button<TransactionsControls>(app, "Filters"));
        await program.Press(() => Button<BalanceReportFiltersDrawer>(app, "Clear All"));

        await app.WaitForMarkupAsync(program, "Please select an Asset to see related transactions.", TimeSpan.FromSeconds(40));
        // Clearing leaves both the selected asset and the transaction filters null.
        Assert.Null(program.State<AssetBalanceReportState>().SelectedAssetId);
        Assert.Null(program.State<AssetBalanceReportState>().TransactionFilters);
    }

    /// <summary>
    /// The element lookup and the attribute read run together on the renderer's dispatcher, so the
    /// element read belongs to the current render.
    /// </summary>
    private static Task<bool> Disabled(ProgramContext program, Func<IElement> element) =>
        program.Renderer.Dispatcher.InvokeAsync(() => element().HasAttribute("disabled"));

    /// <summary>
    /// First throws if TComponent renders no button whose trimmed text is Save.
    /// </summary>
    private static IElement Save<TComponent>(IRenderedComponent<App> app) where TComponent : IComponent => Button<TComponent>(app, "Save");

    /// <summary>The button showing the text in the part of the page the user is working in.</summary>
    private static IElement Button<TComponent>(IRenderedComponent<App> app, string text) where TComponent : IComponent =>
        app.FindComponent<TComponent>().FindAll("button").First(b => b.TextContent.Trim() == text);
}
