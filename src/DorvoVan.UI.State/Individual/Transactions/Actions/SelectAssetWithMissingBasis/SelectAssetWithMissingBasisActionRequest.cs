/*
 * Request to select an asset; SilentLoad skips reloading the transaction list.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SelectAssetWithMissingBasis;

public record SelectAssetWithMissingBasisActionRequest(string AssetId, bool SilentLoad = false);
