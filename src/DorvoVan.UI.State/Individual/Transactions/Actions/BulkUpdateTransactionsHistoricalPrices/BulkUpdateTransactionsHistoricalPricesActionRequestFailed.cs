
/*
 * Payload-free action dispatched when the bulk price update fails.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionsHistoricalPrices;

public record BulkUpdateTransactionsHistoricalPricesActionRequestFailed;
