/*
 * Action that carries the id of an asset row to expand.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.ExpandAsset;

public record ExpandAssetAction(string AssetId);
