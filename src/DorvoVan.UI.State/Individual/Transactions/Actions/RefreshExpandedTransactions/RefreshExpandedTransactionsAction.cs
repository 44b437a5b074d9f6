/*
 * Action record with no data; only its type identifies it.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.RefreshExpandedTransactions;

public record RefreshExpandedTransactionsAction;
