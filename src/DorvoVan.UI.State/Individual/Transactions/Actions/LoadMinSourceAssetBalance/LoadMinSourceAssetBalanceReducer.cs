/*
 * Stores a fetched minimum source asset balance as the asset's missing amount and marks it loaded.
 * SetItem either adds the entry or replaces the one the request reducer set to Loading.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMinSourceAssetBalance;

public class LoadMinSourceAssetBalanceReducer : Reducer<TransactionWarningsState, LoadMinSourceAssetBalanceAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMinSourceAssetBalanceAction action)
    {
        return state with
        {
            AmountMissingByAssetId = state.AmountMissingByAssetId.SetItem(
                action.AssetId,
                new AssetAmountMissing
                {
                    LoadingValue = LoadingValue.Loaded,
                    Amount = action.MinSourceAssetBalance
                }
            )
        };
    }
}
