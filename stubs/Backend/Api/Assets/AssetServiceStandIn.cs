using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
using DorvoVan.Common;
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.Stubs.Backend.Bff;
using DorvoVan.UI.API.Clients.AssetService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Assets;

/// <summary>
/// Stands in for the asset service (asset-manager/). The assets it knows are the fiat currencies
/// (006 SupportedFiat; id made as the client makes it, e.g. EUR~EURO~MEMBER~COUNTRIES, ranked in that order),
/// the assets of the signed-in individual's stored transactions (ranked by how many transactions
/// use them; a bare currency code such as USD is that fiat currency) and the individual's own
/// custom assets, which it keeps.
/// </summary>
public class AssetServiceStandIn : IApiStandIn
{
    private const int DefaultSearchLimit = 50;

    private static readonly IReadOnlyList<Asset> FiatAssets = Enum.GetValues<SupportedFiat>()
        .Select(fiat => new Asset
        {
            Id = $"{fiat}~{Description(fiat).Replace(' ', '~')}".ToUpperInvariant(),
            TickerSymbol = fiat.ToString(),
            DisplayName = Description(fiat),
            Standards = [],
            Verified = true,
            Rank = (int)fiat + 1,
            IsFiat = true,
        })
        .ToList();

    private static readonly ConcurrentDictionary<Guid, List<UserScopedAsset>> CustomAssets = new();

    public void Map(RouteGroupBuilder api)
    {
        var services = ((IEndpointRouteBuilder)api).ServiceProvider;
        var service = api.MapGroup("/asset-manager");

        service.MapGet("/assets/search", (HttpContext context, RankFilter? ranked, int? limit, string? query, bool? isFiat) =>
        {
            var term = query?.Trim();
            return Json(Catalog(services, context.User.GetIndividualId())
                .Where(a => isFiat == null || a.IsFiat == isFiat)
                .Where(a => ranked == null || (a.Rank is { } rank && (ranked == RankFilter.Greater ? rank > 0 : rank >= 0)))
                .Where(a => string.IsNullOrEmpty(term)
                            || a.TickerSymbol.Contains(term, StringComparison.OrdinalIgnoreCase)
                            || a.DisplayName.Contains(term, StringComparison.OrdinalIgnoreCase))
                .OrderBy(a => a.Rank ?? int.MaxValue).ThenBy(a => a.TickerSymbol, StringComparer.OrdinalIgnoreCase)
                .Take(limit is > 0 ? limit.Value : DefaultSearchLimit)
                .ToList());
        });

        service.MapGet("/individuals/{individualId:guid}/assets", (HttpContext context, Guid individualId, string[]? assetIds) =>
        {
            if (!MayAccess(context, individualId))
                return Forbidden();
            var ids = (assetIds ?? []).ToHashSet();
            var custom = Custom(individualId);
            lock (custom)
                return Json(new GetAssetsByIdResponse
                {
                    Assets = Catalog(services, individualId).Where(a => ids.Contains(a.Id)).ToList(),
                    UserScopedAssets = custom.Where(a => ids.Contains(a.Id)).ToList(),
                });
        });

        service.MapGet("/individuals/{individualId:guid}/user-scoped-assets", (HttpContext context, Guid individualId) =>
        {
            if (!MayAccess(context, individualId))
                return Forbidden();
            var custom = Custom(individualId);
            lock (custom)
                return Json(custom.ToList());
        });

        service.MapPost("/individuals/{individualId:guid}/user-scoped-assets", async (HttpContext context, Guid individualId) =>
        {
            if (!MayAccess(context, individualId))
                return Forbidden();
            var command = await ReadAsync<AddUserScopedAssetCommand>(context.Request);
            if (string.IsNullOrWhiteSpace(command.TickerSymbol) || string.IsNullOrWhiteSpace(command.DisplayName))
                return BadRequest("A custom asset needs a ticker symbol and a name.");

            var now = DateTimeOffset.UtcNow;
            var custom = Custom(individualId);
            lock (custom)
                custom.Add(new UserScopedAsset
                {
                    Id = Guid.NewGuid().ToString(),
                    TickerSymbol = command.TickerSymbol.Trim(),
                    DisplayName = command.DisplayName.Trim(),
                    BlockchainId = command.BlockchainId,
                    BlockchainAddress = command.BlockchainAddress,
                    TokenId = command.TokenId,
                    IsNft = command.IsNft,
                    IndividualId = individualId,
                    Created = now,
                    Updated = now,
                    Version = 1,
                });
            return Results.NoContent();
        });

        service.MapPut("/individuals/{individualId:guid}/user-scoped-assets/{assetId}", async (HttpContext context, Guid individualId, string assetId) =>
        {
            if (!MayAccess(context, individualId))
                return Forbidden();
            var command = await ReadAsync<EditUserScopedAssetCommand>(context.Request);
            var custom = Custom(individualId);
            lock (custom)
            {
                if (custom.FirstOrDefault(a => a.Id == assetId) is not { } asset)
                    return Error(StatusCodes.Status404NotFound, "The custom asset was not found.");
                asset.TickerSymbol = command.TickerSymbol ?? asset.TickerSymbol;
                asset.DisplayName = command.DisplayName ?? asset.DisplayName;
                asset.LogoUrl = command.LogoUrl ?? asset.LogoUrl;
                asset.BlockchainId = command.BlockchainId;
                asset.BlockchainAddress = command.BlockchainAddress;
                asset.IsNft = command.IsNft;
                asset.TokenId = command.TokenId;
                asset.Updated = DateTimeOffset.UtcNow;
                asset.Version++;
            }
            return Results.NoContent();
        });
    }

    private static List<UserScopedAsset> Custom(Guid individualId) => CustomAssets.GetOrAdd(individualId, _ => []);

    /// <summary>How the user knows an asset id: a custom asset or fiat currency by its name and ticker, else the id (a ticker).</summary>
    public static string NameOf(Guid individualId, string assetId)
    {
        var custom = Custom(individualId);
        lock (custom)
            if (custom.FirstOrDefault(a => a.Id == assetId) is { } asset)
                return $"{asset.DisplayName} ({asset.TickerSymbol})";
        return TryParseFiat(assetId, out var fiat) ? $"{Description(fiat)} ({fiat})" : assetId;
    }

    /// <summary>
    /// The fiat currencies and the assets of the individual's transactions: an asset id that is
    /// not a fiat id or a custom asset's id names itself (ticker and name are the id).
    /// </summary>
    private List<Asset> Catalog(IServiceProvider services, Guid? individualId)
    {
        var known = FiatAssets.Select(a => a.Id).ToHashSet();
        if (individualId is { } id)
        {
            var custom = Custom(id);
            lock (custom)
                known.UnionWith(custom.Select(a => a.Id));
        }

        var used = individualId is { } individual
            ? TransactionStore.For(services).Entries(individual)
                .Where(e => !known.Contains(e.AssetId))
                .GroupBy(e => e.AssetId)
                .Select(g => (AssetId: g.Key, Transactions: g.Select(e => e.TransactionId).Distinct().Count()))
                .OrderByDescending(a => a.Transactions).ThenBy(a => a.AssetId, StringComparer.OrdinalIgnoreCase)
                .Select((a, index) => TryParseFiat(a.AssetId, out var fiat)
                    // A bare currency code (as a CSV names it) is that fiat currency.
                    ? new Asset { Id = a.AssetId, TickerSymbol = fiat.ToString(), DisplayName = Description(fiat), Standards = [], Verified = true, Rank = (int)fiat + 1, IsFiat = true }
                    : new Asset
                    {
                        Id = a.AssetId,
                        TickerSymbol = a.AssetId,
                        DisplayName = a.AssetId,
                        Standards = [],
                        Rank = index + 1,
                    })
            : [];
        return FiatAssets.Concat(used).ToList();
    }

    /// <summary>
    /// The fiat currency an asset id names: a fiat asset's id (USD~UNITED~STATES~DOLLAR, as the
    /// client's asset picker sends it) or a bare currency code (USD); a number names none.
    /// </summary>
    public static bool TryParseFiat(string assetId, out SupportedFiat fiat)
    {
        var code = FiatAssets.FirstOrDefault(a => string.Equals(a.Id, assetId, StringComparison.OrdinalIgnoreCase))?.TickerSymbol ?? assetId;
        return Enum.TryParse(code, true, out fiat) && !int.TryParse(code, out _);
    }

    private static string Description(SupportedFiat fiat) =>
        typeof(SupportedFiat).GetField(fiat.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? "";

    private static IResult Error(int statusCode, string message) =>
        Json(new ErrorModel { LocalizedMessage = message, InternalMessage = message }, statusCode);

    private static IResult BadRequest(string message) => Error(StatusCodes.Status400BadRequest, message);

    private static IResult Forbidden() => Error(StatusCodes.Status403Forbidden, "You have no access to this account.");
}
