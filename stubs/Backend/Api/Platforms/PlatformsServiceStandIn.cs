using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using DorvoVan.Common;
using DorvoVan.UI.API.Clients.PlatformsService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;
using AssetBlockchain = DorvoVan.UI.API.Clients.AssetService.Blockchain;

namespace DorvoVan.Stubs.Backend.Api.Platforms;

/// <summary>
/// Stands in for the platforms service (platforms-service/): the platforms a user can import
/// from, one for each member of the API's SupportedPlatform enum (the 006 enum's members below
/// BinanceExchange; its id is the member's number, the platform id). A platform named like a
/// chain of the asset service's Blockchain enum is a blockchain, one named a wallet is a wallet,
/// any other an exchange; the import methods follow from the type.
/// </summary>
public class PlatformsServiceStandIn : IApiStandIn
{
    /// <summary>The first member of the 006 enum that only the client names (not a service platform).</summary>
    private const int FirstClientOnlyPlatform = (int)SupportedPlatform.BinanceExchange;

    /// <summary>Import method flags as the service numbers them (the client's ImportMethodAdapter).</summary>
    private const int File = 1, Api = 2, OAuth = 4, Blockchain = 8;

    /// <summary>Exchanges that connect by signing in to the exchange instead of API keys.</summary>
    private static readonly HashSet<SupportedPlatform> OAuthExchanges = [SupportedPlatform.Coinbase, SupportedPlatform.Gemini];

    /// <summary>The API-key credentials an exchange asks for (the client's CredentialTokenKeys).</summary>
    private static readonly (string Key, string DisplayName)[] ApiCredentials = [("api-key", "API Key"), ("api-secret", "API Secret")];

    private static readonly Lazy<IReadOnlyList<CryptoPlatformDTO>> All = new(BuildPlatforms);

    public void Map(RouteGroupBuilder api)
    {
        var service = api.MapGroup("/platforms-service");
        service.MapGet("/platforms", () => Json(All.Value));
        service.MapGet("/platforms/search", (string? searchTerm, CryptoPlatformType[]? types) => Json(All.Value
            .Where(p => string.IsNullOrWhiteSpace(searchTerm) || p.Name.Contains(searchTerm.Trim(), StringComparison.OrdinalIgnoreCase))
            .Where(p => types is not { Length: > 0 } || types.Contains(p.PlatformType))
            .ToList()));
    }

    private static IReadOnlyList<CryptoPlatformDTO> BuildPlatforms()
    {
        var chains = Enum.GetNames<AssetBlockchain>().Select(Normalize).ToHashSet();
        return Enum.GetValues<SupportedPlatform>()
            .Where(p => p != SupportedPlatform.None && (int)p < FirstClientOnlyPlatform)
            .Distinct()
            .Select(platform =>
            {
                // The name declared first: Enum.GetName may give an alias (CyptoCom for Crypto_Com).
                var name = typeof(SupportedPlatform).GetFields(BindingFlags.Public | BindingFlags.Static).First(f => platform.Equals(f.GetValue(null))).Name;
                var type = chains.Contains(Normalize(name)) ? CryptoPlatformType.Blockchain
                    : name.Contains("wallet", StringComparison.OrdinalIgnoreCase) ? CryptoPlatformType.Wallet
                    : CryptoPlatformType.Exchange;
                var methods = type switch
                {
                    CryptoPlatformType.Exchange => new List<int> { File, OAuthExchanges.Contains(platform) ? OAuth : Api },
                    _ => new List<int> { File, Blockchain },
                };
                return new CryptoPlatformDTO
                {
                    Id = (int)platform,
                    Name = name.Replace('_', ' '),
                    PlatformType = type,
                    Status = CryptoPlatformStatus.Enabled,
                    IsNative = true,
                    SupportedImportMethods = methods,
                    CredentialSchemaTokens = methods.Contains(Api)
                        ? ApiCredentials.Select((c, order) => new CredentialSchemaToken
                        {
                            Id = StableId($"{(int)platform}/{c.Key}"),
                            Key = c.Key,
                            DisplayName = c.DisplayName,
                            Order = order,
                        }).ToList()
                        : [],
                    ImportMethodGuides = [],
                };
            })
            .OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>The API enum's member of a platform id: one named like a 006 name of that id, ignoring case.</summary>
    public static TApiPlatform? ApiPlatform<TApiPlatform>(int platformId) where TApiPlatform : struct, Enum =>
        Enum.GetNames<SupportedPlatform>().Where(name => (int)Enum.Parse<SupportedPlatform>(name) == platformId)
            .Select(name => Enum.TryParse<TApiPlatform>(name, true, out var platform) ? platform : (TApiPlatform?)null)
            .FirstOrDefault(platform => platform != null);

    private static string Normalize(string name) => name.Replace("_", "").ToLowerInvariant();

    private static Guid StableId(string text) => new(MD5.HashData(Encoding.UTF8.GetBytes(text)));
}
