namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;

/// <summary>
/// Action to indicate a failed request to load asset holdings
/// </summary>
public record LoadAssetHoldingsRequestFailed
{
};
