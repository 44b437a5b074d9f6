/*
 * Carries one asset's holdings breakdown model, keyed by its asset id, as an action.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldingsBreakdown;

public record LoadAssetHoldingsBreakdownAction(
    string AssetId,
    AssetHoldingsBreakdownModel AssetHoldingsBreakdown);
