/*
 * Failure action naming the asset whose minimum balance request failed.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMinSourceAssetBalance;

public record LoadMinSourceAssetBalanceRequestFailed(string AssetId);
