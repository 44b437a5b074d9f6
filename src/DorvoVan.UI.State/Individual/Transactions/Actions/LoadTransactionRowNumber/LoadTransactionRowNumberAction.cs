/*
 * Pairs a transaction id with the row number found for it.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;

public record LoadTransactionRowNumberAction(long TransactionId, int TransactionRowNumber);
