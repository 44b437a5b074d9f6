/*
 * Stores the overview carried by the action under its asset id, adding a new entry or replacing an
 * existing one through SetItem. The stored copy always has LoadingValue set to Loaded, whatever
 * the action's overview held, and entries for other assets stay unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SelectAssetWithMissingBasis;

public class SelectAssetWithMissingBasisReducer : Reducer<TransactionWarningsState, SelectAssetWithMissingBasisAction>
{
    public override TransactionWarningsState Reduce(
        TransactionWarningsState state,
        SelectAssetWithMissingBasisAction action)
    {
        var assetId = action.AssetId;
        return state with
        {
            MissingBasisOverviewForAsset =
                state.MissingBasisOverviewForAsset.SetItem(
                    assetId,
                    action.Overview with
                    {
                        LoadingValue = LoadingValue.Loaded
                    })
        };
    }
}
