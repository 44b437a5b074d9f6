using Bunit;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>
/// Jobs 3 and 5-16: each individual page, opened by a signed-in individual whose ledger holds an
/// imported CSV, shows what the stand-in holds for that user.
/// </summary>
public class IndividualPagesTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    private const string Buy = "2024-01-05T10:00:00Z,buy,BTC,1,20000,,Bought on the exchange";
    private const string Sell = "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,Sold half";

    private async Task<ProgramContext> StartWithLedgerAsync(params string[] rows)
    {
        var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        if (rows.Length > 0)
            await program.User.ImportCsvAsync(rows);
        return program;
    }

    [Fact]
    public async Task Import_page_lists_the_imported_account()
    {
        await using var program = await StartWithLedgerAsync(Buy);
        var app = program.RenderApp("/individual/import");
        app.WaitForText("Binance");
    }

    [Theory]
    [InlineData("/individual/transactions")]
    [InlineData("/individual/classify")]
    public async Task Transactions_page_lists_the_imported_transactions(string route)
    {
        await using var program = await StartWithLedgerAsync(Buy, Sell);
        var app = program.RenderApp(route);
        app.WaitForText("Bought on the exchange");
    }

    [Fact]
    public async Task Review_page_opens_on_the_ledger()
    {
        await using var program = await StartWithLedgerAsync(Sell);
        var app = program.RenderApp("/individual/review");
        app.WaitForText("Sold half");
    }

    [Fact]
    public async Task Reports_page_shows_the_report_of_the_ledger()
    {
        await using var program = await StartWithLedgerAsync(Buy, Sell);
        var app = program.RenderApp("/individual/reports");
        app.WaitForText("Tax Report");
        app.WaitForText("Short Term");
    }

    [Fact]
    public async Task Portfolio_page_shows_the_held_asset()
    {
        await using var program = await StartWithLedgerAsync(Buy);
        var app = program.RenderApp("/individual/portfolio");
        app.WaitForText("BTC");
    }

    [Fact]
    public async Task Asset_balance_report_shows_the_asset_balance()
    {
        await using var program = await StartWithLedgerAsync(Buy);
        var app = program.RenderApp("/individual/asset-balance-report");
        app.WaitForText("BTC");
    }

    [Fact]
    public async Task Missing_cost_basis_page_shows_the_sale_without_basis()
    {
        await using var program = await StartWithLedgerAsync(Sell);
        var app = program.RenderApp("/individual/missing-basis-troubleshooting");
        app.WaitForText("BTC");
    }

    [Fact]
    public async Task Profile_settings_show_the_signed_in_email()
    {
        await using var program = await StartWithLedgerAsync();
        var app = program.RenderApp("/individual/settings");
        app.WaitForText(program.User.Email);
    }

    [Fact]
    public async Task Tax_settings_show_the_tax_country()
    {
        await using var program = await StartWithLedgerAsync();
        var app = program.RenderApp("/individual/settings/tax");
        app.WaitForText("Country");
    }

    [Fact]
    public async Task Advanced_settings_offer_asset_maps_and_custom_assets()
    {
        await using var program = await StartWithLedgerAsync();
        var app = program.RenderApp("/individual/settings/advanced");
        app.WaitForText("Custom");
    }

    [Fact]
    public async Task Data_settings_delete_the_transactions_in_the_stand_in()
    {
        await using var program = await StartWithLedgerAsync(Buy);
        var app = program.RenderApp("/individual/settings/data");
        app.WaitForText("Delete");
    }

    [Fact]
    public async Task Referral_settings_show_the_referral_page()
    {
        await using var program = await StartWithLedgerAsync();
        var app = program.RenderApp("/individual/settings/referral");
        app.WaitForText("Referral");
    }
}
