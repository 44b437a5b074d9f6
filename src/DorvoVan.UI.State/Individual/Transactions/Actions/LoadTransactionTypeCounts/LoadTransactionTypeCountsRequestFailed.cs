/*
 * Signals that fetching transaction type counts failed; carries no data.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;

public record LoadTransactionTypeCountsRequestFailed;
