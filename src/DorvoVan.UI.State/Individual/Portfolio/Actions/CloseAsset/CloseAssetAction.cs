/*
 * Action that carries the id of an asset row to collapse.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.CloseAsset;

public record CloseAssetAction(string AssetId);
