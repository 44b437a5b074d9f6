/*
 * Pairs an asset identifier with a numeric value for that asset.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record AssetValue(string AssetId, double Value);
