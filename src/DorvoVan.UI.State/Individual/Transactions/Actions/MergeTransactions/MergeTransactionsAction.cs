/*
 * Action record with no data, dispatched by the merge effect after the server call completes.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.MergeTransactions;

public record MergeTransactionsAction;
