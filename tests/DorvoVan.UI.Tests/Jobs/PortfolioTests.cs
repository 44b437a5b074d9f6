/*
 * Checks the portfolio page's holdings built from CSV rows imported through the backend. The first
 * test reads the rendered per-asset cost basis, the market value chart's last point and the empty
 * state a non-matching search shows. The second test records PortfolioState on every change during
 * a silent reload and requires the holdings list never to lose its two entries.
 */
using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.Tests.Support;
using Fluxor;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Portfolio.</summary>
public class PortfolioTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Portfolio_shows_the_holdings_of_imported_transactions_and_none_for_a_search_matching_none()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        // SOL is only sold, never bought, so it ends with a negative balance; BTC and ETH each
        // have a single buy.
        await program.User.ImportCsvAsync(
            "2024-01-10T10:00:00Z,buy,BTC,2,20000,0,first buy",
            "2024-02-10T10:00:00Z,buy,ETH,5,2000,0,second buy",
            "2024-03-10T10:00:00Z,sell,SOL,5,150,0,sold with no buy");

        var app = program.RenderApp("/individual/portfolio");

        app.WaitForAssertion(() =>
        {
            // One buy each sets the per-unit cost basis to its buy price: 2 BTC at 20,000 and 5
            // ETH at 2,000.
            Assert.Contains("Cost basis per BTC:$20,000.00", app.Text());
            Assert.Contains("Cost basis per ETH:$2,000.00", app.Text());
        }, Ui.Patience);
        // Checked once the rows above have rendered; 40,000 matches BTC's 2 × 20,000.
        Assert.Contains("Total cost basis:$40,000.00", app.Text());
        // The headline market value counts holdings as the table does: the negative SOL balance holds none.
        app.WaitForAssertion(() => Assert.Equal(50000, program.State<PortfolioState>().ChartValues.Data?.Datasets
            .SingleOrDefault(d => d.Id == "Market Value")?.Data.Last().Y), Ui.Patience);

        // A search that matches no asset shows the empty state.
        app.WaitForAssertion(() => app.Find("input[placeholder='Search...']").Input("DOGE"), Ui.Patience);
        app.WaitForText("No asset holdings found");
    }

    [Fact]
    public async Task A_silent_holdings_refresh_keeps_the_holdings_shown_while_it_loads()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        await program.User.ImportCsvAsync(
            "2024-01-10T10:00:00Z,buy,BTC,2,20000,0,first buy",
            "2024-02-10T10:00:00Z,buy,ETH,5,2000,0,second buy");
        var app = program.RenderApp("/individual/portfolio");
        app.WaitForAssertion(() => Assert.Contains("Cost basis per ETH:$2,000.00", app.Text()), Ui.Patience);
        var shown = new List<int>();
        program.Get<IState<PortfolioState>>().StateChanged += (_, _) =>
        {
            // The handler may run off the test's thread, so the list is locked both here and where
            // it is asserted.
            lock (shown) shown.Add(program.State<PortfolioState>().AssetHoldings.Entries.Count);
        };
        var loaded = new TaskCompletionSource();
        // LoadAssetHoldingsAction is the action the refresh dispatches with its result, so this
        // completes once the silent load has delivered.
        program.Get<IActionSubscriber>().SubscribeToAction<LoadAssetHoldingsAction>(this, _ => loaded.TrySetResult());

        // A background refresh with the request's defaults otherwise.
        await app.InvokeAsync(() => program.Dispatcher.Dispatch(new LoadAssetHoldingsRequestAction { SilentLoad = true }));

        await loaded.Task.WaitAsync(Ui.Patience);
        // Every recorded state still had both holdings, so the list was never emptied or reduced
        // while the refresh ran.
        lock (shown) Assert.All(shown, count => Assert.Equal(2, count));
        app.WaitForAssertion(() => Assert.Contains("Cost basis per BTC:$20,000.00", app.Text()), Ui.Patience);
    }
}
