namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldingsBreakdown;

/// <summary>
/// Action to request the loading of an asset's holdings breakdown
/// </summary>
/// <param name="AssetId">Id of the asset whose holdings breakdown should be loaded</param>
public record LoadAssetHoldingsBreakdownRequestAction(string AssetId);
