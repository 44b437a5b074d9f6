using System.Collections.Concurrent;
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.Stubs.Backend.Realtime;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.TransactionsService;
using Newtonsoft.Json.Linq;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Importers;

using TransactionModel = DorvoVan.UI.API.Clients.TransactionsService.TransactionModel;

/// <summary>
/// Stand-in for the API importer (transaction-importers-api/): there is no exchange to call, so an
/// import stores the transactions its request carries (a "transactions" array of transaction
/// models beside the command's own fields), or none. OAuth consent is given at once: the
/// authorization address leads straight back to the client's authorize page with a code.
/// </summary>
public class ApiImporterEndpoints : IApiStandIn
{
    private readonly ConcurrentDictionary<string, OAuthState> _oauthStates = new();

    public void Map(RouteGroupBuilder api)
    {
        var store = TransactionStore.For(((IEndpointRouteBuilder)api).ServiceProvider);
        var individual = IndividualGroup(api, "/transaction-importers-api");

        individual.MapPost("/import/{importTokenId:guid}/api", async (Guid individualId, Guid importTokenId, HttpRequest request,
            HttpContext context, RealtimeEvents events) =>
        {
            var carried = await CarriedTransactions(request);
            return carried == null
                ? Error(StatusCodes.Status400BadRequest, "The transactions in the request cannot be read.")
                : ImportRunner.Start(store, events, context, individualId, importTokenId, (nextId, _) => Number(carried, nextId));
        });

        individual.MapPost("/import/{importTokenId:guid}/voyager", async (Guid individualId, Guid importTokenId, HttpRequest request,
            HttpContext context, RealtimeEvents events) =>
        {
            var carried = await CarriedTransactions(request);
            return carried == null
                ? Error(StatusCodes.Status400BadRequest, "The transactions in the request cannot be read.")
                : ImportRunner.Start(store, events, context, individualId, importTokenId, (nextId, _) => Number(carried, nextId));
        });

        // The partner checks the last phone digits and the zip code it has on file; the stand-in
        // accepts any four digits with a zip code.
        individual.MapGet("/voyager/auth/status", (string? lastPhoneDigits, string? zipCode) =>
            Json(lastPhoneDigits is { Length: 4 } && lastPhoneDigits.All(char.IsDigit) && !string.IsNullOrWhiteSpace(zipCode)));

        // Authenticated once the account has credentials (API keys) or OAuth tokens.
        individual.MapGet("/accounts/{platformAccountId:guid}/auth/status", (Guid individualId, Guid platformAccountId) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
                return Json(ledger.Account(platformAccountId)?.Credentials.Count > 0);
        });

        individual.MapGet("/accounts/{platformAccountId:guid}/oauth/uri", (Guid individualId, Guid platformAccountId, DateTimeOffset? importStartDate,
            HttpRequest request) =>
        {
            var ledger = store.Get(individualId);
            int platformId;
            lock (ledger.Lock)
            {
                if (ledger.Account(platformAccountId) is not { } account)
                    return NotFound("The account");
                platformId = account.Dto.PlatformId;
            }
            var state = Guid.NewGuid().ToString("N");
            _oauthStates[state] = new OAuthState
            {
                IndividualId = individualId,
                PlatformAccountId = platformAccountId,
                PlatformId = platformId,
                ImportStartDate = importStartDate,
            };
            var code = Guid.NewGuid().ToString("N");
            return Json(new Uri($"{request.Scheme}://{request.Host}{request.PathBase}/authorize/individual/account?state={state}&code={code}"));
        });

        individual.MapPut("/import/oauth/tokens", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<SaveOAuthTokensCommand>(request);
            if (string.IsNullOrEmpty(command.Code) || command.State == null
                || !_oauthStates.TryRemove(command.State, out var state) || state.IndividualId != individualId)
                return Error(StatusCodes.Status400BadRequest, "The authorization is unknown or was already used.");

            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.Account(state.PlatformAccountId) is not { } account)
                    return NotFound("The account");
                // The code stands for the access token the platform would give for it.
                account.Credentials.RemoveAll(c => c.Key == "oauth-access-token");
                account.Credentials.Add(new CredentialToken { Key = "oauth-access-token", Value = command.Code });
            }
            return Json(state, StatusCodes.Status201Created);
        });
    }

    /// <summary>The transaction models in the request's "transactions" array, if it has one; null when they cannot be read.</summary>
    public static async Task<List<TransactionModel>?> CarriedTransactions(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        try
        {
            if (string.IsNullOrWhiteSpace(text) || JToken.Parse(text) is not JObject body)
                return [];
            return body.GetValue("transactions", StringComparison.OrdinalIgnoreCase)?.ToObject<List<TransactionModel>>() ?? [];
        }
        catch (Newtonsoft.Json.JsonException)
        {
            return null;
        }
    }

    public static List<Transaction> Number(List<TransactionModel> models, Func<long> nextId) =>
        models.Select(model => LedgerQueries.FromModel(nextId(), model)).ToList();
}
