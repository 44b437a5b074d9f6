/*
 * Runs end-to-end checks of the transactions and review pages for an onboarded individual. They
 * cover deleting a transaction, bulk entry of missing historical prices with overlapping date
 * ranges, a non-taxable trade, the filters drawer, a reload after an outside write, and paging a
 * virtual scroll list. Each test seeds data through CSV import or service clients, renders a
 * route, and drives components through their instances, the state store or the DOM. The backend is
 * then checked through service clients or the backend's transaction store. OpenMissingPricesAsync
 * is shared by the two price tests.
 */
using AngleSharp.Dom;
using Bunit;
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionsControls;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.BulkMissingHistoricalPrice;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Pages;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.DeleteTransaction;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Tests.Support;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Xunit;
using TransactionRow = DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRow;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Transactions.</summary>
public class TransactionsTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Imported_transactions_are_listed_and_a_deleted_one_leaves_the_stand_in()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        // Clearing RequiresOnboarding lets the transactions route render for this account.
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        await program.User.ImportCsvAsync(
            "2024-01-05T10:00:00Z,buy,BTC,0.5,42000,0.001,First purchase",
            "2024-03-01T09:30:00Z,sell,BTC,0.2,61000,,Took profit");
        var client = new TransactionsServiceClient(program.User.Http);
        var individualId = program.User.IndividualId!.Value;
        var stored = await client.SearchTransactionsAsync(individualId, new SearchTransactionsQuery());
        // The sell's id is read from the service before rendering so the delete action can target
        // it.
        var sell = stored.TransactionsList.Single(t => t.Transaction.Description == "Took profit");

        var app = program.RenderApp("/individual/transactions");

        await app.WaitForMarkupAsync(program, "All (2)", TimeSpan.FromSeconds(40));
        // Deleting is dispatched as an action rather than clicked; its Result task completes with
        // a tuple whose success flag is checked.
        var delete = new DeleteTransactionActionRequest(sell.Transaction.Id);
        program.Dispatcher.Dispatch(delete);

        Assert.True((await delete.Result.Task.WaitAsync(Ui.Patience)).success);
        var left = await client.SearchTransactionsAsync(individualId, new SearchTransactionsQuery());
        // Only the buy row remains after the delete.
        Assert.Equal("First purchase", Assert.Single(left.TransactionsList).Transaction.Description);
    }

    [Fact]
    public async Task Update_historical_prices_saves_a_price_for_a_deposit_without_one()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await program.OnboardedAsync();
        await program.User.ImportCsvAsync("2024-02-01T08:00:00Z,deposit,ETH,2,,,No price");
        var app = program.RenderApp("/individual/transactions");

        await OpenMissingPricesAsync(program, app);
        // Typing 2300 as the ETH price makes the save button count one price, "Save All Prices
        // (1)".
        await program.Renderer.Dispatcher.InvokeAsync(() => { _ = app.Find("input[placeholder='Historical price (USD)']").InputAsync(new ChangeEventArgs { Value = "2300" }); });
        await app.WaitForMarkupAsync(program, "Save All Prices (1)", Ui.Patience);
        await program.Press(() => app.FindComponent<BulkMissingHistoricalPriceForm>().FindAll("button").First(b => b.TextContent.Trim() == "Save All Prices (1)"));

        await app.WaitForMarkupAsync(program, "1 historical price saved", Ui.Patience);
        var client = new TransactionsServiceClient(program.User.Http);
        var individualId = program.User.IndividualId!.Value;
        // After saving, no missing-price warnings remain and the deposit holds a 2300-unit ETH
        // price.
        Assert.Empty((await client.TransactionsWarningsAsync(individualId)).HistoricalPriceWarningItems);
        var deposit = Assert.Single((await client.SearchTransactionsAsync(individualId, new SearchTransactionsQuery())).TransactionsList).Transaction;
        Assert.Equal(2300, Assert.Single(deposit.HistoricalPrices.Values, p => p.AssetId == "ETH").Price.Units);
    }

    [Fact]
    public async Task Removing_an_overlapping_date_range_keeps_the_price_the_other_range_entered()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        await program.User.ImportCsvAsync("2024-02-01T08:00:00Z,deposit,ETH,2,,,No price");
        var app = program.RenderApp("/individual/transactions");
        var form = await OpenMissingPricesAsync(program, app);
        // The range spans the day before to the day after the deposit, so it covers the deposit.
        var range = new DateRange((DateTimeOffset.Parse("2024-01-31T00:00:00Z"), DateTimeOffset.Parse("2024-02-02T00:00:00Z")));

        // Values go in through each component's ValueChanged callback on the dispatcher rather
        // than through DOM events.
        await program.Renderer.Dispatcher.InvokeAsync(() => form.FindComponent<Switch>().Instance.ValueChanged.InvokeAsync(true));
        await program.Renderer.Dispatcher.InvokeAsync(() => form.FindComponent<DateTimeInput<DateRange>>().Instance.ValueChanged.InvokeAsync(range));
        await program.Renderer.Dispatcher.InvokeAsync(() => { _ = form.Find("input[placeholder='Historical price (USD)']").InputAsync(new ChangeEventArgs { Value = "2300" }); });
        await app.WaitForMarkupAsync(program, "Save All Prices (1)", Ui.Patience);
        // A second range over the same day is disabled as overlapping, and then removed.
        await program.Press(() => form.FindAll("button").First(b => b.TextContent.Trim() == "Add Date Range"));
        // The press is followed by a wait until a second range input has rendered.
        await program.WaitForAsync(() => Assert.Equal(2, form.FindComponents<DateTimeInput<DateRange>>().Count), Ui.Patience);
        // The second range gets the same dates as the first, so the two overlap.
        await program.Renderer.Dispatcher.InvokeAsync(() => form.FindComponents<DateTimeInput<DateRange>>()[1].Instance.ValueChanged.InvokeAsync(range));
        // The second element matching div.ml-2.transition-color is pressed to remove the
        // overlapping range.
        await program.Press(() => form.FindAll("div.ml-2.transition-color")[1]);

        await program.WaitForAsync(() => Assert.Single(form.FindComponents<DateTimeInput<DateRange>>()), Ui.Patience);
        // One range is left and the button still counts one price: removing the duplicate did not
        // drop the price entered under the first.
        await program.Renderer.Dispatcher.InvokeAsync(() => Assert.Contains("Save All Prices (1)", form.Markup));
    }

    [Fact]
    public async Task A_trade_marked_non_taxable_shows_not_taxable_without_its_gain()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await program.OnboardedAsync();
        // Two ETH are bought at 1000 and one is traded at 3000, so a gain would read 1 × (3000 −
        // 1000) = $2,000.00, the amount that must not show.
        await program.User.ImportCsvAsync("2024-01-05T10:00:00Z,buy,ETH,2,1000,,Bought", "2024-03-01T09:30:00Z,trade,ETH,-1,3000,,Traded");
        var client = new TransactionsServiceClient(program.User.Http);
        var individualId = program.User.IndividualId!.Value;
        var trade = (await client.SearchTransactionsAsync(individualId, new SearchTransactionsQuery())).TransactionsList.Single(t => t.Transaction.Description == "Traded");
        // The trade is marked non-taxable through the service before the page loads.
        await client.UpdateTransactionTaxabilityAsync(individualId, trade.Transaction.Id, new UpdateTransactionTaxabilityCommand { IsTaxable = false });
        var app = program.RenderApp("/individual/transactions");
        await app.WaitForMarkupAsync(program, "All (2)", TimeSpan.FromSeconds(40));
        // The trade's row is recognised by its "-1.00 ETH" amount text.
        await program.WaitForAsync(() => Assert.Contains(app.FindComponents<TransactionRow>(), r => r.Markup.Contains("-1.00 ETH")), Ui.Patience);

        // Pressing the row's first element with a Blazor click handler opens its details.
        await program.Press(() => app.FindComponents<TransactionRow>().First(r => r.Markup.Contains("-1.00 ETH")).Find("[blazor\\:onclick]"));

        // Until the row's taxability has loaded it reads Not-Taxable anyway.
        await program.WaitForAsync(() => Assert.Equal(LoadingValue.Loaded, program.State<TransactionDetailsState>().Taxable[trade.Transaction.Id].LoadingValue), Ui.Patience);
        await app.WaitForMarkupAsync(program, "Not-Taxable", Ui.Patience);
        // The $2,000.00 gain must be absent from the page.
        Assert.DoesNotContain("$2,000.00", app.Markup);
    }

    [Fact]
    public async Task The_filters_closed_and_opened_again_at_once_stay_shown()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        await program.User.ImportCsvAsync("2024-01-05T10:00:00Z,buy,BTC,0.5,42000,,Bought");
        var app = program.RenderApp("/individual/transactions");
        await app.WaitForMarkupAsync(program, "All (1)", TimeSpan.FromSeconds(40));

        // The local function looks the button up again on each press, so a re-render between the
        // presses is followed.
        IElement Filters() => app.FindComponent<TransactionsControls>().FindAll("button").First(b => b.TextContent.Trim() == "Filters");
        // The filters show when the page opens: the user closes them and opens them again at once.
        await program.Press(Filters);
        await program.Press(Filters);
        // The fixed one-second pause lets later renders land before the drawer's classes are read.
        await Task.Delay(1000);

        var drawer = await program.Renderer.Dispatcher.InvokeAsync(() => app.FindComponent<TransactionFiltersDrawer>().Find("aside").ClassName);
        // The open drawer must keep translate-x-0 and must not carry invisible.
        Assert.Contains("translate-x-0", drawer);
        Assert.DoesNotContain("invisible", drawer);
    }

    [Fact]
    public async Task A_transaction_added_by_hand_shows_its_value_once_the_list_has_reloaded()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        // The imported account, the first item of the returned tuple, receives the hand-added
        // sell.
        var (account, _) = await program.User.ImportCsvAsync("2024-01-05T10:00:00Z,buy,SOL,3,90,,Bought");
        var app = program.RenderApp("/individual/transactions");
        await app.WaitForMarkupAsync(program, "All (1)", TimeSpan.FromSeconds(40));
        // The realtime connection opens after the first list has loaded and before the write.
        await program.ConnectRealtimeAsync();

        // A FiatSell of −3 SOL for +300 USD against the 3 SOL bought at 90 each.
        var id = await program.User.AddTransactionAsync(account.Id, "2024-03-01T09:30:00Z", Classifications.FiatSell, ("SOL", -3), ("USD", 300));
        // The page reloads its list 3.5 s after the write, as a browser with a long list does: the stand-in is busy till then.
        var ledger = TransactionStore.For(backend.Services).Get(program.User.IndividualId!.Value);
        // Task.Run keeps the sleep off the test thread while holding the same lock object the
        // backend's ledger for this individual uses.
        await Task.Run(() => { lock (ledger.Lock) Thread.Sleep(3500); });

        // The new id must first reach ReviewState's transaction ids; only then can its value show.
        await program.WaitForAsync(() => Assert.Contains(id, program.State<ReviewState>().TransactionIds), Ui.Patience);
        await app.WaitForMarkupAsync(program, "$30.00", Ui.Patience); // 3 SOL sold for $300, bought for 3 x $90
    }

    [Fact]
    public async Task Scrolling_a_long_list_past_a_page_edge_shows_the_rows_of_the_next_page_and_back()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        // Row i holds i/1000 BTC at a later time for a larger i, so newest first puts rows 200 to
        // 151 on page 1 and rows 150 to 101 on page 2.
        await program.User.ImportCsvAsync(Enumerable.Range(1, 200).Select(i => $"{new DateTime(2024, 1, 1).AddHours(i):s}Z,buy,BTC,{i / 1000m},40000,,Row {i}").ToArray());
        var app = program.RenderApp("/individual/transactions");
        await app.WaitForMarkupAsync(program, "All (200)", TimeSpan.FromSeconds(40));
        await app.WaitForMarkupAsync(program, "+0.199 BTC", Ui.Patience);
        // The list's instance is taken so its paging handlers can be called directly instead of
        // scrolling.
        var list = app.FindComponent<VirtualScroll<long, TransactionFilters>>().Instance;

        // Newest first, 50 rows of 53 px a page, in a 600 px box (components.js measure()). Page 1 has
        // just scrolled out above the box: the bottom spacer's top is at the box's top.
        await program.Renderer.Dispatcher.InvokeAsync(() => list.HandleNextPage(0, 600, 0, 0, 2650, -600, 0, null));
        await app.WaitForMarkupAsync(program, "+0.149 BTC", Ui.Patience);
        // +0.149 BTC is row 149 on page 2, and row 199's +0.199 BTC from page 1 must be gone.
        Assert.DoesNotContain("+0.199 BTC", app.Markup);

        // Back up until the top spacer's bottom is at the box's bottom: page 2 lies just below the box.
        await program.Renderer.Dispatcher.InvokeAsync(() => list.HandlePreviousPage(0, 600, 0, 0, -600, 2650, 0, null));
        // +0.151 BTC is row 151, the last row of page 1, and page 2's row 149 must be gone.
        await app.WaitForMarkupAsync(program, "+0.151 BTC", Ui.Patience);
        Assert.DoesNotContain("+0.149 BTC", app.Markup);
    }

    /// <summary>
    /// Opens Update Historical Prices and waits for the form's price inputs. The form fills its rows
    /// in its own handler of the loaded state, which runs after the component's re-render for the same
    /// change. The browser's one thread renders after both; here a request finishing on a pool thread
    /// may render first, so the wait renders the form again, as any later event would.
    /// </summary>
    private static async Task<IRenderedComponent<BulkMissingHistoricalPriceForm>> OpenMissingPricesAsync(ProgramContext program, IRenderedComponent<App> app)
    {
        await app.WaitForMarkupAsync(program, "Update Historical Prices", TimeSpan.FromSeconds(40));
        // The button is looked for only inside the Transactions component.
        await program.Press(() => app.FindComponent<Transactions>().FindAll("button").First(b => b.TextContent.Trim() == "Update Historical Prices"));
        await program.WaitForAsync(() =>
        {
            // The missing-price assets in the warnings state must have loaded before the form can
            // hold rows.
            Assert.Equal(LoadingValue.Loaded, program.State<TransactionWarningsState>().MissingPricesAssetsLoadingValue);
            // EventCallbackWorkItem.Empty runs no handler, so the call only brings the re-render
            // that an event would; its task is discarded.
            _ = ((IHandleEvent)app.FindComponent<BulkMissingHistoricalPriceForm>().Instance).HandleEventAsync(EventCallbackWorkItem.Empty, null);
            Assert.Contains("Historical price (USD)", app.Markup);
        }, Ui.Patience);
        // The form is found again after the wait and returned in its current rendered state.
        return app.FindComponent<BulkMissingHistoricalPriceForm>();
    }
}
