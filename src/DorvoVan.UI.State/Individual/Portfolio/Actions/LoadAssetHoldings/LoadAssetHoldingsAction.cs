using DorvoVan.UI.State.Features.Individual.Portfolio.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;

/// <summary>
/// Action to indicate a successful loading of asset holdings
/// </summary>
/// <param name="AssetHoldingsModel">Asset holdings model</param>
public record LoadAssetHoldingsAction(AssetHoldingsModel AssetHoldingsModel)
{
	/// <summary>
	/// Window start position of records to be loaded
	/// </summary>
	public int StartIndex { get; init; }

	/// <summary>
	/// Number of item records loaded from start index
	/// </summary>
	public int ItemCount { get; init; } = 10;

	/// <summary>
	/// Flag that determines if entries should be replaced in PortfolioState.AssetHoldings  
	/// </summary>
	public bool ReplaceEntries { get; init; }
};
