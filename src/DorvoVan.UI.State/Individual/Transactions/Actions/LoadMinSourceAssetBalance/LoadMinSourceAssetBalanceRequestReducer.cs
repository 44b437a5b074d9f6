/*
 * Marks an asset's minimum balance entry as loading when the request is dispatched. It keeps any
 * earlier amount, so the last known value stays in state until the result or failure replaces it.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMinSourceAssetBalance;

public class LoadMinSourceAssetBalanceRequestReducer : Reducer<TransactionWarningsState, LoadMinSourceAssetBalanceRequestAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMinSourceAssetBalanceRequestAction action)
    {
        // A missing key or a null entry both give 0; for example, a stored 12.5 stays 12.5 while
        // loading.
        var currentAmountMissing = state.AmountMissingByAssetId.TryGetValue(action.AssetId, out var value)
            ? value?.Amount ?? 0
            : 0;

        return state with
        {
            AmountMissingByAssetId = state.AmountMissingByAssetId.SetItem(
                action.AssetId,
                new AssetAmountMissing
                {
                    LoadingValue = LoadingValue.Loading,
                    Amount = currentAmountMissing
                }
            )
        };
    }
}
