/*
 * Pairs a transaction id with the timestamp of its missing asset price.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record MissingAssetPriceInfo
{
    public long TransactionId { get; init; }

    public DateTimeOffset Timestamp { get; init; }
}
