namespace DorvoVan.Messaging.TransactionsService.Features.Ledger;

/// <summary>
/// Sent when the ledger operation started under OperationId has finished.
/// </summary>
public class LedgerUpdateSuccess
{
    public Guid OperationId { get; set; }

    public LedgerUpdateType LedgerUpdateType { get; set; }
}
