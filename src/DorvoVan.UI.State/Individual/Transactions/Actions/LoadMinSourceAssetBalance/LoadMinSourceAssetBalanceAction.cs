namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMinSourceAssetBalance;

/// <summary>
/// Set the minimum source asset balance required.
/// </summary>
public record LoadMinSourceAssetBalanceAction(double MinSourceAssetBalance, string AssetId);
