/*
 * Checks platform search, asset search and 24-hour price changes through their clients, for a user
 * signed in through the shared fixture. The asset and price answers rest on the user's own
 * imported BTC rows. ETH appears only in the query, which shows how an asset with no data is
 * answered.
 */
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.API.Clients.HistoricalService;
using DorvoVan.UI.API.Clients.PlatformsService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Backend;

/// <summary>The platforms, asset and price stand-ins as the 005 clients meet them.</summary>
public class MarketDataBackendTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Platform_search_filters_by_name_and_type()
    {
        var user = await backend.SignInAsync();

        // Both filters must hold for every result: the name contains "coin" ignoring case, and the
        // type is Exchange.
        var found = await new PlatformsServiceClient(user.Http).SearchPlatformsAsync("coin", [CryptoPlatformType.Exchange]);

        Assert.NotEmpty(found);
        Assert.All(found, p =>
        {
            Assert.Contains("coin", p.Name, StringComparison.OrdinalIgnoreCase);
            Assert.Equal(CryptoPlatformType.Exchange, p.PlatformType);
        });
    }

    [Fact]
    public async Task Assets_and_price_changes_come_from_the_individuals_transactions()
    {
        var user = await backend.SignInAsync();
        await user.ImportCsvAsync(
            "2024-01-05T10:00:00Z,buy,BTC,1,20000,,",
            "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,");

        var assets = await new AssetServiceClient(user.Http).SearchAssetsAsync(null, 10, "BTC", false);
        // Only BTC was imported, so exactly one non-fiat asset with id BTC must come back.
        var btc = Assert.Single(assets);
        Assert.Equal(("BTC", false), (btc.Id, btc.IsFiat));

        var changes = await new HistoricalServiceClient(user.Http).GetPrices24HoursChangeAsync(new GetAssetsPriceChangeQuery { AssetIds = ["BTC", "ETH"] });
        // The percentage arrives as text and is parsed with the invariant culture. The value 50
        // matches BTC moving from 20000 at the January buy to 30000 at the March sell, since
        // (30000 − 20000) / 20000 = 50%.
        Assert.Equal(50m, decimal.Parse(changes.Single(c => c.AssetId == "BTC").Percentage, System.Globalization.CultureInfo.InvariantCulture));
        // ETH has no imported transactions, so its change comes back with a null percentage rather
        // than zero.
        Assert.Null(changes.Single(c => c.AssetId == "ETH").Percentage);
    }
}
