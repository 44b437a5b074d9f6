using DorvoVan.Messaging.TransactionsService.Enums;

namespace DorvoVan.Messaging.TransactionsService.Features.Ledger;

/// <summary>
/// Sent when the ledger operation started under OperationId has failed.
/// </summary>
public class LedgerUpdateFailed
{
    public Guid OperationId { get; set; }

    public LedgerUpdateType LedgerUpdateType { get; set; }

    public string ErrorMessage { get; set; } = string.Empty;

    public EventLevel EventLevel { get; set; }
}
