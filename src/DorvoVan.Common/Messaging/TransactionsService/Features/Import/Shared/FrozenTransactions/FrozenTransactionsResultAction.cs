/*
 * Choices when an import would change transactions in a frozen report.
 */
namespace DorvoVan.Messaging.TransactionsService.Features.Import.Shared.FrozenTransactions;

public enum FrozenTransactionsResultAction
{
    CancelImport = 0,
    SkipAffectedTransactions = 1,
}
