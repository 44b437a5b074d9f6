/*
 * Action record with no data, dispatched from the merge effect's error path.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.MergeTransactions;

public record MergeTransactionsActionRequestFailed;
