/*
 * Choices a user can return when an import contains already-imported transactions.
 */
namespace DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateTransactions;

public enum DuplicateTransactionsResultAction
{
    Cancel = 0,
    CancelImport = 1,
    Continue = 2,
    RemoveDuplicates = 3,
}
