/*
 * Marks a missing basis impact load as started: the flag switches to Loading unless the request is
 * silent, in which case the current value is kept so a background refresh leaves the shown state
 * as it was.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadAssetsMissingBasisImpact;

public class LoadAssetsMissingBasisImpactActionRequestReducer : Reducer<TransactionWarningsState, LoadAssetsMissingBasisImpactActionRequest>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadAssetsMissingBasisImpactActionRequest action)
    {
        return state with
        {
            MissingBasisImpactForAssetLoadingValue = action.SilentLoad ? state.MissingBasisImpactForAssetLoadingValue : LoadingValue.Loading
        };
    }
}
