namespace DorvoVan.Messaging.TransactionsService.Features.Ledger;

/// <summary>
/// The ledger operation a success or failure event reports on.
/// </summary>
public enum LedgerUpdateType
{
    Deletions = 0,
    DeleteImportHistory = 1,
    DeletePlatformAccount = 2,
}
