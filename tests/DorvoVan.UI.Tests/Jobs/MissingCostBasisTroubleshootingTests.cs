/*
 * Tests the missing-cost-basis troubleshooting page end to end against the shared backend. Each
 * test starts a program, marks the user onboarded, imports CSV rows, renders the page route, and
 * then retries its text checks until the page matches or the wait runs out. The rows give a time,
 * a side, an asset, a quantity, a price, a sixth column and a description. Together the cases
 * cover one asset flagged, no asset flagged, a total that is the deepest running shortfall rather
 * than a sum, and the highlight left by the view and jump buttons.
 */
using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Missing cost basis troubleshooting.</summary>
public class MissingCostBasisTroubleshootingTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task A_sale_without_a_purchase_is_shown_as_missing_basis_of_its_asset()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        // Clears the user's onboarding flag on the server before the page is rendered.
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        // A single sale of 10 SOL at 100 with no purchase of SOL before it.
        await program.User.ImportCsvAsync("2024-03-01T10:00:00Z,sell,SOL,10,100,0,sold never bought");

        var app = program.RenderApp("/individual/missing-basis-troubleshooting");

        // Both checks sit in one retried block, so they must hold on the same render within 30
        // seconds.
        await program.WaitForAsync(() =>
        {
            Assert.Contains("Missing Cost Basis Report", app.Text());
            Assert.Contains("It looks like you have SOL transactions that are missing cost basis", app.Text());
        }, TimeSpan.FromSeconds(30));
        // Once the warning is shown, the empty-state message must not appear next to it.
        Assert.DoesNotContain("No Assets With Missing Basis", app.Text());
    }

    [Fact]
    public async Task Without_sales_missing_basis_the_page_says_every_transaction_has_its_basis()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        // Only a purchase is imported, so no sale can lack its basis.
        await program.User.ImportCsvAsync("2024-01-01T10:00:00Z,buy,SOL,10,100,0,bought");

        var app = program.RenderApp("/individual/missing-basis-troubleshooting");

        await program.WaitForAsync(() => Assert.Contains("No Assets With Missing Basis", app.Text()), TimeSpan.FromSeconds(30));
    }

    [Fact]
    public async Task The_total_with_missing_basis_is_the_largest_shortfall_of_the_balance_not_the_sum_of_each_sale()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        // Running balance after each move: -10, 90, 100, 80, 90, -60, 140, 130, 140, 130, 140,
        // -160. Its lowest point, 160 below zero, is the expected figure.
        var moves = new[] { ("sell", 10), ("buy", 100), ("buy", 10), ("sell", 20), ("buy", 10), ("sell", 150), ("buy", 200), ("sell", 10), ("buy", 10), ("sell", 10), ("buy", 10), ("sell", 300) };
        // The index sets the day, formatted to two digits, so the moves fall on January 1 to 12 in
        // array order. Every move is priced at 0.5 and described by its one-based number.
        await program.User.ImportCsvAsync(moves.Select((m, i) => $"2024-01-{i + 1:00}T10:00:00Z,{m.Item1},XRP,{m.Item2},0.5,0,move {i + 1}").ToArray());

        // The query parameter opens the page with XRP already selected, so its total is the one
        // rendered.
        var app = program.RenderApp("/individual/missing-basis-troubleshooting?InitialAssetId=XRP");

        // The balance falls to -10, -60 and -160: 160 XRP were sold with nothing bought behind them (not 10 + 60 + 160).
        // The figure follows the tooltip text of its header.
        await program.WaitForAsync(() => Assert.Contains("based on all of your imported data.160 XRP", app.Text()), TimeSpan.FromSeconds(30));
    }

    [Fact]
    public async Task View_this_transaction_highlights_the_first_disposal_and_jump_to_next_warning_finds_none_below_it()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        // Two sales and no purchase make two disposals that lack basis, in July and in August.
        await program.User.ImportCsvAsync("2024-07-10T10:00:00Z,sell,SOL,5,150,0,jul sell", "2024-08-10T10:00:00Z,sell,SOL,3,140,0,aug sell");
        var app = program.RenderApp("/individual/missing-basis-troubleshooting?InitialAssetId=SOL");
        // Waiting for the August row makes sure the transaction list has loaded before any button
        // is pressed.
        await app.WaitForMarkupAsync(program, "Aug 10, 2024", TimeSpan.FromSeconds(30));
        // Gives the highlighted rows (those with the border-2 class) as "Jul 10" or "Aug 10",
        // joined by "|". A result of exactly "Jul 10" therefore means the July row alone is
        // highlighted.
        string Highlighted()
        {
            // The scroll the browser reports after a scroll-to (components.js) renders the list again.
            app.FindComponent<VirtualScroll<long, TransactionFilters>>().Instance.HandleRowVisibilityChange(0, 0, 0, 0, 0, null);
            return string.Join("|", app.FindAll(".transaction-row.border-2").Select(r => r.TextContent.Contains("Jul 10") ? "Jul 10" : "Aug 10"));
        }

        // This should highlight the earliest disposal, the July sale.
        app.Click("View this transaction");
        await program.WaitForAsync(() => Assert.Equal("Jul 10", Highlighted()), Ui.Patience);

        // Selects the July row by pressing the element that carries its Blazor click handler.
        // bUnit renders that handler as a blazor:onclick attribute, and the colon is escaped in
        // the selector. The jump that follows then starts from this row.
        await program.Press(() => app.FindAll(".transaction-row").Single(r => r.TextContent.Contains("Jul 10")).QuerySelector("div.float-right[blazor\\:onclick]")!);
        app.Click("Jump to next warning");
        // The list shows the newest first: the other disposal (Aug 10) is above the first one, not next.
        await program.WaitForAsync(() =>
        {
            Assert.Contains("There are no more missing cost basis warnings for this asset.", app.Text());
            // No other row takes the highlight, so July stays the only highlighted row.
            Assert.Equal("Jul 10", Highlighted());
        }, Ui.Patience);
    }
}
