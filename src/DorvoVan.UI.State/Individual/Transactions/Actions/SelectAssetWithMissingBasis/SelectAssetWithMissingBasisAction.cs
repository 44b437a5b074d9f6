/*
 * Result of selecting an asset with missing cost basis: the asset id paired with its fetched
 * missing-basis overview.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SelectAssetWithMissingBasis;

public record SelectAssetWithMissingBasisAction
{
    public required string AssetId { get; init; }
    public required MissingBasisOverview Overview { get; init; }
}
