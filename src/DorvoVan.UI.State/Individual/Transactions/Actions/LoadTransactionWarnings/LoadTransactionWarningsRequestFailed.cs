/*
 * Action record with no data, marking a failed transaction-warnings load.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;

public record LoadTransactionWarningsRequestFailed;
