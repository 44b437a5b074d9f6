/*
 * On a failed minimum balance request, marks the asset's entry as loaded with a zero missing
 * amount, replacing whatever earlier amount the request reducer carried forward, so the entry no
 * longer shows as loading.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMinSourceAssetBalance;

public class LoadMinSourceAssetBalanceFailedReducer : Reducer<TransactionWarningsState, LoadMinSourceAssetBalanceRequestFailed>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMinSourceAssetBalanceRequestFailed action)
    {
        return state with
        {
            AmountMissingByAssetId = state.AmountMissingByAssetId.SetItem(
                action.AssetId,
                new AssetAmountMissing
                {
                    LoadingValue = LoadingValue.Loaded,
                    Amount = 0
                }
            )
        };
    }
}
