using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using DorvoVan.Stubs.Backend.Realtime;

namespace DorvoVan.Stubs.Backend.Api.Transactions;

/// <summary>
/// Confirms a ledger operation (deleting transactions, an import or an account) the way the
/// service does once it has finished: a LedgerUpdateSuccess event with the operation id.
/// </summary>
public static class LedgerEvents
{
    public const LedgerUpdateType Deletions = LedgerUpdateType.Deletions;
    public const LedgerUpdateType DeleteImportHistory = LedgerUpdateType.DeleteImportHistory;
    public const LedgerUpdateType DeletePlatformAccount = LedgerUpdateType.DeletePlatformAccount;

    public static void Succeeded(RealtimeEvents events, Guid? userId, Guid operationId, LedgerUpdateType type)
    {
        if (userId is not { } user)
            return;
        Later.Run(() => events.SendAsync(user, new LedgerUpdateSuccess { OperationId = operationId, LedgerUpdateType = type }));
    }
}
