namespace DorvoVan.Messaging.TransactionsService.Features.Import.Shared.FrozenTransactions;

/// <summary>
/// Payload of the frozen-report import feature: transactions that would change a frozen report.
/// </summary>
public class Context
{
    public IReadOnlyList<long> FrozenTransactionIds { get; set; } = [];
}
