/*
 * Pairs a transaction id and asset id with an optional historical price string.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record TransactionPriceItem(long TransactionId, string AssetId, string? HistoricalPrice);
