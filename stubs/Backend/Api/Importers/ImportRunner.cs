using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.Stubs.Backend.Realtime;
using DorvoVan.UI.API.Clients.TransactionsService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;
using MessagingImportMethod = DorvoVan.Messaging.TransactionsService.Enums.ImportMethod;
using MessagingImportState = DorvoVan.Messaging.TransactionsService.Enums.ImportState;

namespace DorvoVan.Stubs.Backend.Api.Importers;

/// <summary>
/// Runs an import for an import token the way the importers report it: the token goes to
/// Importing, the transactions are stored under a new import detail (the import history entry),
/// and the token ends Success; a file that cannot be read ends it Failed with the reason. Each
/// change is sent as an ImportTokenUpdated event.
/// </summary>
public static class ImportRunner
{
    /// <summary>States after which a token does no more work.</summary>
    public static readonly ImportState[] EndStates =
        [ImportState.Abandoned, ImportState.Cancelled, ImportState.Failed, ImportState.Success, ImportState.NotChanged];

    /// <summary>
    /// Checks the token, answers 202 and runs the import after the answer; read gives the
    /// transactions to store (ids from the store), or throws FormatException with the reason the
    /// import failed.
    /// </summary>
    public static IResult Start(TransactionStore store, RealtimeEvents events, HttpContext context, Guid individualId, Guid importTokenId,
        Func<Func<long>, string, List<Transaction>> read)
    {
        var ledger = store.Get(individualId);
        ImportToken token;
        int importingVersion;
        lock (ledger.Lock)
        {
            if (ledger.ImportTokens.FirstOrDefault(t => t.Id == importTokenId) is not { } found)
                return NotFound("The import token");
            if (EndStates.Contains(found.State) || found.State == ImportState.Importing)
                return Error(StatusCodes.Status409Conflict, "This import has already run.");
            token = found;
            importingVersion = Change(token, ImportState.Importing, null);
        }

        var userId = UserOf(context, individualId);
        Later.Run(async () =>
        {
            await Notify(events, userId, token, ImportState.Importing, importingVersion, null);
            ImportState end;
            string? message = null;
            int version;
            lock (ledger.Lock)
            {
                if (token.State != ImportState.Importing)
                    return; // Ended meanwhile (cancelled).
                var detailId = Guid.NewGuid();
                try
                {
                    var transactions = read(store.NextTransactionId, detailId.ToString());
                    Store(ledger, token, detailId, transactions);
                    end = ImportState.Success;
                }
                catch (FormatException e)
                {
                    end = ImportState.Failed;
                    message = e.Message;
                }
                version = Change(token, end, message);
            }
            await Notify(events, userId, token, end, version, message);
        });

        return Results.StatusCode(StatusCodes.Status202Accepted);
    }

    /// <summary>Stores the transactions of an import and its history entry with the counts.</summary>
    private static void Store(IndividualLedger ledger, ImportToken token, Guid detailId, List<Transaction> transactions)
    {
        var stored = transactions.Select(model => new StoredTransaction
        {
            Id = model.Id,
            Model = LedgerQueries.Complete(model, DateTimeOffset.UtcNow),
            AccountId = token.PlatformAccountId,
            ImportDetailId = detailId,
        }).ToList();
        ledger.Transactions.AddRange(stored);

        var kinds = stored.Select(LedgerQueries.Kind).ToList();
        var account = ledger.Account(token.PlatformAccountId);
        ledger.ImportDetails.Add(new ImportDetail
        {
            Id = detailId,
            Method = token.Method,
            DisplayName = token.DisplayName ?? account?.Dto.DisplayName,
            TransactionCount = stored.Count,
            TradeCount = kinds.Count(k => k.Trade),
            DepositCount = kinds.Count(k => k.Deposit),
            WithdrawalCount = kinds.Count(k => k.Withdrawal),
            IncomingTxCount = kinds.Count(k => k.Deposit),
            OutgoingTxCount = kinds.Count(k => k.Withdrawal),
            TransferCount = stored.Count(t => t.Classification == 3),
            PlatformAccountId = token.PlatformAccountId,
            PlatformId = (SupportedPlatform?)account?.Dto.PlatformId,
            IndividualId = token.IndividualId,
            Created = DateTimeOffset.UtcNow,
            Updated = DateTimeOffset.UtcNow,
        });
        ledger.Touch();
    }

    /// <summary>Moves the token to a state and gives its new version; call under the ledger's lock.</summary>
    public static int Change(ImportToken token, ImportState state, string? message)
    {
        token.State = state;
        token.LocalizedMessage = message;
        token.Updated = DateTimeOffset.UtcNow;
        return ++token.Version;
    }

    public static Task Notify(RealtimeEvents events, Guid? userId, ImportToken token, ImportState state, int version, string? message) =>
        userId is { } user
            ? events.SendAsync(user, new ImportTokenUpdated(token.Id, token.IndividualId, token.PlatformAccountId,
                (MessagingImportMethod)(int)token.Method, (MessagingImportState)(int)state, version, message))
            : Task.CompletedTask;
}
