namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldingsBreakdown;

/// <summary>
/// Action to indicate a failed request to load an asset holdings breakdown
/// </summary>
/// <param name="AssetId">Id of the asset whose holdings breakdown failed to load</param>
public record LoadAssetHoldingsBreakdownRequestFailedAction(string AssetId);
