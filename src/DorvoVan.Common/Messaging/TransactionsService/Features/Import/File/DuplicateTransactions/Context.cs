namespace DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateTransactions;

/// <summary>
/// Payload of the duplicate-transactions import feature: transactions already imported.
/// </summary>
public class Context
{
    public IReadOnlyList<long> DuplicateTransactionIds { get; set; } = [];
}
