namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMinSourceAssetBalance;

/// <summary>
/// Returns the minimum source asset balance required.
/// </summary>
public record LoadMinSourceAssetBalanceRequestAction(string AssetId);
