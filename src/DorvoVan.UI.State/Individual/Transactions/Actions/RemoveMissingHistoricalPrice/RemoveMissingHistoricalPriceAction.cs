/*
 * Names one transaction whose missing-historical-price warning is to be removed.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.RemoveMissingHistoricalPrice;

public record RemoveMissingHistoricalPriceAction
{
    public long TransactionId { get; init; }
}
