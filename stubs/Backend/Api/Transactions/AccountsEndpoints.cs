/*
 * Maps per-individual account and import routes under /transactions-service onto an in-memory
 * ledger taken from TransactionStore, and each handler holds that ledger's Lock while it reads or
 * changes it. Deleting an account also removes its direct sub-accounts, their import tokens and
 * import details, and their transactions along with those transactions' notes. The /async delete
 * routes finish this work before they answer 202 and report the operation as succeeded straight
 * away. Import-token changes are announced through Later.Run once the lock is released.
 */
using System.Globalization;
using DorvoVan.Stubs.Backend.Api.Importers;
using DorvoVan.Stubs.Backend.Api.Platforms;
using DorvoVan.Stubs.Backend.Realtime;
using DorvoVan.UI.API.Clients.TransactionsService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Transactions;

/// <summary>
/// Stand-in for the transactions service's account and import endpoints (transactions-service/):
/// platform accounts and their credential tokens, import tokens and their features, import
/// history, asset maps (shared symbols), wallet labels and sync status.
/// </summary>
public class AccountsEndpoints : IApiStandIn
{
    public void Map(RouteGroupBuilder api)
    {
        var store = TransactionStore.For(((IEndpointRouteBuilder)api).ServiceProvider);
        var individual = IndividualGroup(api, "/transactions-service");

        // Accounts.
        individual.MapGet("/accounts", (Guid individualId) => Read(store, individualId, ledger =>
            ledger.Accounts.Select(a => Dto(ledger, a)).ToList()));

        individual.MapPost("/accounts", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<CreateAccountCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (command.ParentAccountId is { } parent && ledger.Account(parent) == null)
                    return NotFound("The parent account");
                return Json(Dto(ledger, AddAccount(ledger, command.PlatformId, command.ParentAccountId)), StatusCodes.Status201Created);
            }
        });

        individual.MapPost("/accounts/bulk", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<CreateAccountsCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
                return Json((command.Platforms ?? []).Select(p => Dto(ledger, AddAccount(ledger, p, null))).ToList(), StatusCodes.Status201Created);
        });

        individual.MapPatch("/accounts/{accountId:guid}", async (Guid individualId, Guid accountId, HttpRequest request) =>
        {
            var command = await ReadAsync<UpdateAccountCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.Account(accountId) is not { } account)
                    return NotFound("The account");
                account.Dto.DisplayName = command.DisplayName;
                return Results.Ok();
            }
        });

        individual.MapDelete("/accounts/{accountId:guid}", (Guid individualId, Guid accountId) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
                return DeleteAccount(ledger, accountId) ? Results.Ok() : NotFound("The account");
        });

        individual.MapDelete("/accounts/{accountId:guid}/async", (Guid individualId, Guid accountId, HttpContext context, RealtimeEvents events) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (!DeleteAccount(ledger, accountId))
                    return NotFound("The account");
            }
            var operation = new LedgerUpdateOperation { OperationId = Guid.NewGuid(), IndividualId = individualId };
            LedgerEvents.Succeeded(events, UserOf(context, individualId), operation.OperationId, LedgerEvents.DeletePlatformAccount);
            return Json(operation, StatusCodes.Status202Accepted);
        });

        // Credential tokens (API keys, wallet addresses).
        individual.MapPost("/accounts/{accountId:guid}/tokens", async (Guid individualId, Guid accountId, HttpRequest request) =>
        {
            var command = await ReadAsync<CreateCredentialTokensCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.Account(accountId) is not { } account)
                    return NotFound("The account");
                var tokens = command.CredentialTokens ?? [];
                account.Credentials.RemoveAll(c => tokens.Any(t => t.Key == c.Key));
                account.Credentials.AddRange(tokens.Select(t => new CredentialToken { Key = t.Key, Value = t.Value }));
                return Json(tokens.Select(_ => new AccountCredentialToken()).ToList(), StatusCodes.Status201Created);
            }
        });

        individual.MapDelete("/accounts/{accountId:guid}/tokens", (Guid individualId, Guid accountId) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.Account(accountId) is not { } account)
                    return NotFound("The account");
                account.Credentials.Clear();
                return Results.NoContent();
            }
        });

        individual.MapDelete("/tokens", (Guid individualId) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                foreach (var account in ledger.Accounts)
                    account.Credentials.Clear();
                return Results.NoContent();
            }
        });

        // Import tokens.
        individual.MapGet("/import-tokens", (Guid individualId, Guid? platformAccountId, HttpRequest request) =>
        {
            var states = request.Query["tokenStates"].Select(ParseEnum<ImportState>).OfType<ImportState>().ToHashSet();
            return Read(store, individualId, ledger => ledger.ImportTokens
                .Where(t => (platformAccountId == null || t.PlatformAccountId == platformAccountId) && (states.Count == 0 || states.Contains(t.State)))
                .OrderBy(t => t.Created)
                .ToList());
        });

        individual.MapPost("/import-tokens", async (Guid individualId, HttpRequest request, HttpContext context, RealtimeEvents events) =>
        {
            var command = await ReadAsync<CreateImportTokenCommand>(request);
            var ledger = store.Get(individualId);
            ImportToken token;
            lock (ledger.Lock)
            {
                if (ledger.Account(command.PlatformAccountId) is not { } account)
                    return NotFound("The account");
                if (ledger.ImportTokens.Any(t => t.PlatformAccountId == command.PlatformAccountId && t.State is ImportState.Importing or ImportState.AwaitingResponse))
                    return Error(StatusCodes.Status409Conflict, "An import is already running for this account.");
                token = new ImportToken
                {
                    Id = Guid.NewGuid(),
                    IndividualId = individualId,
                    PlatformAccountId = command.PlatformAccountId,
                    State = ImportState.Created,
                    Method = command.ImportMethod,
                    DisplayName = account.Dto.DisplayName,
                    Version = 1,
                    Created = DateTimeOffset.UtcNow,
                    Updated = DateTimeOffset.UtcNow,
                    Features = [],
                };
                ledger.ImportTokens.Add(token);
            }
            var userId = UserOf(context, individualId);
            Later.Run(() => ImportRunner.Notify(events, userId, token, ImportState.Created, 1, null), delayMs: 0);
            return Json(token, StatusCodes.Status201Created);
        });

        individual.MapGet("/import-tokens/{importTokenId:guid}", (Guid individualId, Guid importTokenId) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
                return ledger.ImportTokens.FirstOrDefault(t => t.Id == importTokenId) is { } token ? Json(token) : NotFound("The import token");
        });

        individual.MapPatch("/import-tokens/{importTokenId:guid}", (Guid individualId, Guid importTokenId, string? endImportReason,
            int? importTokenVersion, HttpContext context, RealtimeEvents events) =>
        {
            var reason = ParseEnum<EndImportReason>(endImportReason) ?? EndImportReason.Canceled;
            var ledger = store.Get(individualId);
            ImportToken token;
            int version;
            lock (ledger.Lock)
            {
                if (ledger.ImportTokens.FirstOrDefault(t => t.Id == importTokenId) is not { } found)
                    return NotFound("The import token");
                if (importTokenVersion is { } expected && expected != found.Version)
                    return Error(StatusCodes.Status409Conflict, "The import token has changed since it was read.");
                if (ImportRunner.EndStates.Contains(found.State))
                    return Json(found);
                token = found;
                var state = reason == EndImportReason.Error ? ImportState.Failed : ImportState.Cancelled;
                version = ImportRunner.Change(token, state, reason == EndImportReason.Error ? "The import was stopped after an error." : null);
                ImportRunner.Ended(token);
            }
            var userId = UserOf(context, individualId);
            Later.Run(() => ImportRunner.Notify(events, userId, token, token.State, version, token.LocalizedMessage), delayMs: 0);
            return Json(token);
        });

        individual.MapGet("/import-tokens/{importTokenId:guid}/features", (Guid individualId, Guid importTokenId) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
                return ledger.ImportTokens.FirstOrDefault(t => t.Id == importTokenId) is { } token
                    ? Json(token.Features ?? [])
                    : NotFound("The import token");
        });

        individual.MapPatch("/import-tokens/{importTokenId:guid}/features/{importFeatureId:guid}", async (Guid individualId, Guid importTokenId,
            Guid importFeatureId, HttpRequest request, HttpContext context, RealtimeEvents events) =>
        {
            var command = await ReadAsync<UpdateImportFeatureCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.ImportTokens.FirstOrDefault(t => t.Id == importTokenId) is not { } token
                    || token.Features?.FirstOrDefault(f => f.Id == importFeatureId) is not { } feature)
                    return NotFound("The import feature");
                if (command.ImportTokenVersion != token.Version)
                    return Error(StatusCodes.Status409Conflict, "The import token has changed since it was read.");
                feature.ResultPayload = command.Payload;
                feature.IsComplete = true;
                feature.Version++;
                feature.Updated = DateTimeOffset.UtcNow;
                ImportRunner.FeatureAnswered(token, events, UserOf(context, individualId));
                return Json(feature);
            }
        });

        // Import history.
        individual.MapGet("/import-details", (Guid individualId, Guid? platformAccountId, string? importMethod) =>
        {
            var method = ParseEnum<ImportMethod>(importMethod);
            return Read(store, individualId, ledger => ledger.ImportDetails
                .Where(d => (platformAccountId == null || d.PlatformAccountId == platformAccountId) && (method == null || d.Method == method))
                .OrderByDescending(d => d.Created)
                .ToList());
        });

        individual.MapDelete("/import-details/{importDetailId:guid}/async", (Guid individualId, Guid importDetailId, HttpContext context, RealtimeEvents events) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.ImportDetails.RemoveAll(d => d.Id == importDetailId) == 0)
                    return NotFound("The import");
                RemoveTransactions(ledger, t => t.ImportDetailId == importDetailId);
            }
            var operation = new LedgerUpdateOperation { OperationId = Guid.NewGuid(), IndividualId = individualId };
            LedgerEvents.Succeeded(events, UserOf(context, individualId), operation.OperationId, LedgerEvents.DeleteImportHistory);
            return Json(operation, StatusCodes.Status202Accepted);
        });

        // Figures are computed on every read, so there is nothing to rebuild.
        individual.MapPost("/sync-projections", () => Results.StatusCode(StatusCodes.Status202Accepted));

        // Asset maps.
        individual.MapGet("/shared-symbols", (Guid individualId) => Read(store, individualId, ledger => ledger.SharedSymbols.ToList()));

        individual.MapPost("/shared-symbols", async (Guid individualId, HttpRequest request, HttpContext context, RealtimeEvents events) =>
        {
            var command = await ReadAsync<CreateSharedSymbolSettingsCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                // A ticker maps to one asset where the maps' platform filters overlap (an empty filter covers all).
                if (ledger.SharedSymbols.FirstOrDefault(s => string.Equals(s.TickerSymbol, command.TickerSymbol, StringComparison.OrdinalIgnoreCase)
                                                             && Overlap(s, command.SettingsFilter)) is { } taken)
                {
                    return Error(StatusCodes.Status400BadRequest, $"{command.TickerSymbol} is already mapped to {Assets.AssetServiceStandIn.NameOf(individualId, taken.AssetId)}.");
                }
                var setting = new SharedSymbolSetting { Id = ledger.SharedSymbols.Select(s => s.Id).DefaultIfEmpty().Max() + 1 };
                Apply(setting, command.AssetId, command.TickerSymbol, command.SettingsFilter);
                ledger.SharedSymbols.Add(setting);
                LedgerEvents.SettingsChanged(events, UserOf(context, individualId), individualId);
                return Json(setting, StatusCodes.Status201Created);
            }
        });

        individual.MapPatch("/shared-symbols/{sharedSymbolSettingsId:int}", async (Guid individualId, int sharedSymbolSettingsId, HttpRequest request,
            HttpContext context, RealtimeEvents events) =>
        {
            var command = await ReadAsync<UpdateSharedSymbolSettingsCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.SharedSymbols.FirstOrDefault(s => s.Id == sharedSymbolSettingsId) is not { } setting)
                    return NotFound("The asset map");
                Apply(setting, command.AssetId, command.TickerSymbol, command.SettingsFilter);
                LedgerEvents.SettingsChanged(events, UserOf(context, individualId), individualId);
                return Results.Ok();
            }
        });

        individual.MapDelete("/shared-symbols/{sharedSymbolSettingsId:int}", (Guid individualId, int sharedSymbolSettingsId, HttpContext context, RealtimeEvents events) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.SharedSymbols.RemoveAll(s => s.Id == sharedSymbolSettingsId) == 0)
                    return NotFound("The asset map");
            }
            LedgerEvents.SettingsChanged(events, UserOf(context, individualId), individualId);
            return Results.NoContent();
        });

        // The individual's own wallets named by address.
        individual.MapGet("/labels/address/{address}", (Guid individualId, string address, string? blockchain) =>
        {
            var chain = ParseEnum<UI.API.Clients.TransactionsService.Blockchain>(blockchain);
            return Read(store, individualId, ledger => WalletAccounts(ledger, address).Select(a => new GetIndividualWalletLabelResponse
            {
                Address = address,
                BlockchainId = chain ?? default,
                Name = a.Dto.DisplayName,
                PlatformId = PlatformsServiceStandIn.ApiPlatform<SupportedPlatform>(a.Dto.PlatformId),
                PlatformAccountId = a.Dto.Id,
            }).ToList());
        });

        // Partner syncs: the accounts imported through a partner (CoinStats) or from a wallet address (MetaMask).
        individual.MapGet("/coinstats/sync-status", (Guid individualId) => Read(store, individualId, ledger => ledger.ImportTokens
            .Where(t => t.Method == ImportMethod.Partner)
            .Select(t => new CoinStatsSyncResult
            {
                Status = ImportRunner.EndStates.Contains(t.State) ? CoinStatsSyncStatus.AlreadySynced : CoinStatsSyncStatus.Syncing,
                PlatformId = ledger.Account(t.PlatformAccountId)?.Dto.PlatformId,
                PlatformAccountId = t.PlatformAccountId,
                ImportTokenId = t.Id,
            }).ToList()));

        individual.MapGet("/metamask-portfolio/sync-status", (Guid individualId) => Read(store, individualId, ledger => ledger.ImportTokens
            .Where(t => t.Method == ImportMethod.Blockchain && !ImportRunner.EndStates.Contains(t.State))
            .Select(t => new MetaMaskPortfolioSyncResult
            {
                Status = MetaMaskPortfolioSyncStatus.Syncing,
                BlockchainAddress = ledger.Account(t.PlatformAccountId)?.Credentials.FirstOrDefault(c => c.Key == BlockchainAddressKey)?.Value,
                PlatformId = ledger.Account(t.PlatformAccountId)?.Dto.PlatformId,
                PlatformAccountId = t.PlatformAccountId,
                ImportTokenId = t.Id,
            }).ToList()));
    }

    /// <summary>The credential key of a wallet's address, as the client names it.</summary>
    public const string BlockchainAddressKey = "blockchain-address";

    /// <summary>The wallet accounts with this address.</summary>
    public static IEnumerable<StoredAccount> WalletAccounts(IndividualLedger ledger, string address) =>
        ledger.Accounts.Where(a => a.Credentials.Any(c => c.Key == BlockchainAddressKey && string.Equals(c.Value, address, StringComparison.OrdinalIgnoreCase)));

    private static StoredAccount AddAccount(IndividualLedger ledger, int platformId, Guid? parentAccountId)
    {
        var account = new StoredAccount
        {
            Dto = new CryptoPlatformAccountDTO
            {
                Id = Guid.NewGuid(),
                DisplayName = PlatformName(platformId),
                PlatformId = platformId,
                Created = DateTimeOffset.UtcNow,
                ParentAccountId = parentAccountId,
            },
        };
        ledger.Accounts.Add(account);
        return account;
    }

    /// <summary>The platform's name as a title, e.g. COINBASE_PRO gives "Coinbase Pro".</summary>
    private static string PlatformName(int platformId) =>
        PlatformsServiceStandIn.ApiPlatform<SupportedPlatform>(platformId) is { } platform
            ? CultureInfo.InvariantCulture.TextInfo.ToTitleCase(platform.ToString().Replace('_', ' ').ToLowerInvariant())
            : $"Account {platformId}";

    private static CryptoPlatformAccountDTO Dto(IndividualLedger ledger, StoredAccount account)
    {
        account.Dto.LastImportToken = ledger.ImportTokens.Where(t => t.PlatformAccountId == account.Dto.Id).MaxBy(t => t.Created);
        account.Dto.AccountCredentials = account.Credentials.ToList();
        return account.Dto;
    }

    /// <summary>Removes the account, its sub-accounts, and everything imported into them.</summary>
    private static bool DeleteAccount(IndividualLedger ledger, Guid accountId)
    {
        var ids = ledger.Accounts.Where(a => a.Dto.Id == accountId || a.Dto.ParentAccountId == accountId).Select(a => a.Dto.Id).ToHashSet();
        if (!ids.Contains(accountId))
            return false;
        ledger.Accounts.RemoveAll(a => ids.Contains(a.Dto.Id));
        ledger.ImportTokens.RemoveAll(t => ids.Contains(t.PlatformAccountId));
        ledger.ImportDetails.RemoveAll(d => d.PlatformAccountId is { } id && ids.Contains(id));
        RemoveTransactions(ledger, t => ids.Contains(t.AccountId));
        return true;
    }

    private static void RemoveTransactions(IndividualLedger ledger, Predicate<StoredTransaction> match)
    {
        foreach (var t in ledger.Transactions.Where(t => match(t)))
            ledger.Notes.Remove(t.Id);
        ledger.Transactions.RemoveAll(match);
        ledger.Touch();
    }

    private static void Apply(SharedSymbolSetting setting, string assetId, string tickerSymbol, SettingsFilter? filter)
    {
        setting.AssetId = assetId;
        setting.TickerSymbol = tickerSymbol;
        setting.PlatformIds = filter?.PlatformIds?.ToList() ?? [];
        setting.PlatformAccountIds = filter?.PlatformAccountIds?.ToList() ?? [];
    }

    private static bool Overlap(SharedSymbolSetting setting, SettingsFilter? filter)
    {
        bool Empty(int platforms, int accounts) => platforms == 0 && accounts == 0;
        var platformIds = filter?.PlatformIds ?? [];
        var accountIds = filter?.PlatformAccountIds ?? [];
        return Empty(setting.PlatformIds.Count, setting.PlatformAccountIds.Count) || Empty(platformIds.Count, accountIds.Count)
               || setting.PlatformIds.Intersect(platformIds).Any() || setting.PlatformAccountIds.Intersect(accountIds).Any();
    }

    private static IResult Read<T>(TransactionStore store, Guid individualId, Func<IndividualLedger, T> read)
    {
        var ledger = store.Get(individualId);
        lock (ledger.Lock)
            return Json(read(ledger));
    }
}
