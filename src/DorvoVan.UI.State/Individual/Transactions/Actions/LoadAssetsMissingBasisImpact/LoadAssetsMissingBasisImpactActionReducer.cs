/*
 * Stores a finished missing basis impact load: the action's per-asset map replaces the previous
 * one and the loading flag becomes Loaded, including for the empty map dispatched when no asset
 * ids were requested.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadAssetsMissingBasisImpact;

public class LoadAssetsMissingBasisImpactActionReducer : Reducer<TransactionWarningsState, LoadAssetsMissingBasisImpactAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadAssetsMissingBasisImpactAction action)
    {
        return state with
        {
            MissingBasisImpactForAssetLoadingValue = LoadingValue.Loaded,
            MissingBasisImpactForAsset = action.MissingBasisImpactForAsset
        };
    }
}
