using System.Globalization;
using System.Text;
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.Stubs.Backend.Bff;
using DorvoVan.UI.API.Clients.HistoricalService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Historical;

/// <summary>
/// Stands in for the historical price service (historical-service/). It has no market data: the
/// prices it knows are the ones the signed-in individual's stored transactions carry (in the
/// individual's home currency), and the 24-hour change and the sparkline are computed from them.
/// </summary>
public class HistoricalServiceStandIn : IApiStandIn
{
    private const int DefaultSparklineDays = 7;
    private const int SparklineWidth = 100, SparklineHeight = 32;

    public void Map(RouteGroupBuilder api)
    {
        var services = ((IEndpointRouteBuilder)api).ServiceProvider;
        var service = api.MapGroup("/historical-service");

        service.MapPost("/prices/24h-change", async (HttpContext context) =>
        {
            var query = await ReadAsync<GetAssetsPriceChangeQuery>(context.Request);
            var prices = Prices(services, context);
            return Json((query.AssetIds ?? []).Distinct().Select(assetId => new AssetPriceChange
            {
                AssetId = assetId,
                Percentage = Change24Hours(prices.GetValueOrDefault(assetId) ?? [])?.ToString(CultureInfo.InvariantCulture),
            }).ToList());
        });

        service.MapGet("/assets/{assetId}/sparkline", (HttpContext context, string assetId, SparklineGranularity? granularity, int? days) =>
            Results.Text(Sparkline(Prices(services, context).GetValueOrDefault(assetId) ?? [], granularity, days ?? DefaultSparklineDays),
                "image/svg+xml", Encoding.UTF8));
    }

    /// <summary>The prices of each asset in the signed-in individual's transactions, in time order.</summary>
    private static Dictionary<string, List<(DateTimeOffset Time, decimal Price)>> Prices(IServiceProvider services, HttpContext context) =>
        context.User.GetIndividualId() is not { } individualId
            ? []
            : TransactionStore.For(services).Entries(individualId)
                .Where(e => !e.Ignored && e.Price != null)
                .GroupBy(e => e.AssetId)
                .ToDictionary(g => g.Key, g => g.Select(e => (e.Timestamp, e.Price!.Value)).OrderBy(p => p.Timestamp).ToList());

    /// <summary>
    /// The change in percent from the last price at least 24 hours older than the latest price to
    /// the latest price; null when there is no such pair.
    /// </summary>
    private static decimal? Change24Hours(List<(DateTimeOffset Time, decimal Price)> prices)
    {
        if (prices.Count == 0)
            return null;
        var latest = prices[^1];
        var before = prices.LastOrDefault(p => p.Time <= latest.Time.AddHours(-24));
        if (before == default || before.Price == 0)
            return null;
        return decimal.Round((latest.Price - before.Price) / before.Price * 100, 2);
    }

    /// <summary>
    /// An SVG line of the last price in each period of the given granularity, over the given
    /// number of days up to the latest price (all prices when fewer than two fall in it).
    /// </summary>
    private static string Sparkline(List<(DateTimeOffset Time, decimal Price)> prices, SparklineGranularity? granularity, int days)
    {
        var svg = new StringBuilder($"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{SparklineWidth}\" height=\"{SparklineHeight}\" viewBox=\"0 0 {SparklineWidth} {SparklineHeight}\">");
        if (prices.Count > 0)
        {
            var inWindow = prices.Where(p => p.Time >= prices[^1].Time.AddDays(-days)).ToList();
            var hours = granularity switch
            {
                SparklineGranularity.ThreeHours => 3,
                SparklineGranularity.SixHours => 6,
                SparklineGranularity.TwelveHours => 12,
                SparklineGranularity.TwentyFourHours => 24,
                _ => 1,
            };
            var points = (inWindow.Count >= 2 ? inWindow : prices)
                .GroupBy(p => p.Time.ToUnixTimeSeconds() / (hours * 3600))
                .Select(g => g.Last())
                .ToList();

            if (points.Count >= 2)
            {
                double start = points[0].Time.ToUnixTimeSeconds(), span = Math.Max(1, points[^1].Time.ToUnixTimeSeconds() - start);
                double low = (double)points.Min(p => p.Price), range = Math.Max((double)points.Max(p => p.Price) - low, double.Epsilon);
                var line = string.Join(' ', points.Select(p => string.Create(CultureInfo.InvariantCulture,
                    $"{(p.Time.ToUnixTimeSeconds() - start) / span * SparklineWidth:0.##},{SparklineHeight - ((double)p.Price - low) / range * (SparklineHeight - 2) - 1:0.##}")));
                var rising = points[^1].Price >= points[0].Price;
                svg.Append($"<polyline fill=\"none\" stroke=\"{(rising ? "#16a34a" : "#dc2626")}\" stroke-width=\"1.5\" points=\"{line}\"/>");
            }
        }
        return svg.Append("</svg>").ToString();
    }
}
