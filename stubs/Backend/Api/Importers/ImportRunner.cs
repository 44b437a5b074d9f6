using System.Collections.Concurrent;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.Stubs.Backend.Api.Platforms;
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
/// and the token ends Success; a file that cannot be read ends it Failed with the reason. Where
/// the importer has a question first (a duplicate file), the token waits in AwaitingResponse with
/// an import feature until the client answers it. Each change is sent as an ImportTokenUpdated
/// event.
/// </summary>
public static class ImportRunner
{
    /// <summary>States after which a token does no more work.</summary>
    public static readonly ImportState[] EndStates =
        [ImportState.Abandoned, ImportState.Cancelled, ImportState.Failed, ImportState.Success, ImportState.NotChanged];

    /// <summary>Imports waiting for the client's answer to a feature, by import token id.</summary>
    private static readonly ConcurrentDictionary<Guid, Action> Waiting = new();

    /// <summary>
    /// Checks the token, answers 202 and runs the import after the answer; read gives the
    /// transactions to store (ids from the store), or throws FormatException with the reason the
    /// import failed. With a question (an import feature), the token first waits in
    /// AwaitingResponse until the client answers it.
    /// </summary>
    public static IResult Start(TransactionStore store, RealtimeEvents events, HttpContext context, Guid individualId, Guid importTokenId,
        Func<Func<long>, string, List<Transaction>> read, ImportFeature? question = null)
    {
        var ledger = store.Get(individualId);
        var userId = UserOf(context, individualId);
        lock (ledger.Lock)
        {
            if (ledger.ImportTokens.FirstOrDefault(t => t.Id == importTokenId) is not { } token)
                return NotFound("The import token");
            if (EndStates.Contains(token.State) || token.State is ImportState.Importing or ImportState.AwaitingResponse)
                return Error(StatusCodes.Status409Conflict, "This import has already run.");

            void Resume()
            {
                var version = Change(token, ImportState.Importing, null);
                Later.Run(() => Run(store, ledger, events, userId, token, version, read));
            }

            if (question == null)
                Resume();
            else
            {
                question.ImportTokenId = token.Id;
                (token.Features ??= []).Add(question);
                Waiting[token.Id] = Resume;
                var version = Change(token, ImportState.AwaitingResponse, null);
                Later.Run(() => Notify(events, userId, token, ImportState.AwaitingResponse, version, null));
            }
        }
        return Results.StatusCode(StatusCodes.Status202Accepted);
    }

    /// <summary>
    /// Goes on with an import once every feature of its token is answered; call under the
    /// ledger's lock. An answer of {"Continue": false} cancels the import.
    /// </summary>
    public static void FeatureAnswered(ImportToken token, RealtimeEvents events, Guid? userId)
    {
        if (token.State != ImportState.AwaitingResponse || token.Features?.Any(f => !f.IsComplete) == true
            || !Waiting.TryRemove(token.Id, out var resume))
            return;
        if (token.Features?.Any(f => DeclinesToContinue(f.ResultPayload)) == true)
        {
            var version = Change(token, ImportState.Cancelled, null);
            Later.Run(() => Notify(events, userId, token, ImportState.Cancelled, version, null), delayMs: 0);
            return;
        }
        resume();
    }

    private static bool DeclinesToContinue(string? payload)
    {
        try
        {
            return payload != null && System.Text.Json.JsonDocument.Parse(payload).RootElement is { ValueKind: System.Text.Json.JsonValueKind.Object } root
                   && root.TryGetProperty("Continue", out var answer) && answer.ValueKind == System.Text.Json.JsonValueKind.False;
        }
        catch (System.Text.Json.JsonException)
        {
            return false;
        }
    }

    /// <summary>Forgets a waiting import that was ended.</summary>
    public static void Ended(ImportToken token) => Waiting.TryRemove(token.Id, out _);

    private static async Task Run(TransactionStore store, IndividualLedger ledger, RealtimeEvents events, Guid? userId, ImportToken token,
        int importingVersion, Func<Func<long>, string, List<Transaction>> read)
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
            PlatformId = account == null ? null : PlatformsServiceStandIn.ApiPlatform<SupportedPlatform>(account.Dto.PlatformId),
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
