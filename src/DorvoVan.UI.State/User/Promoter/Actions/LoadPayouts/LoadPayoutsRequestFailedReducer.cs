/*
 * On a failed payout load, sets the shared LoadingValue to loaded so it does not stay at Loading,
 * and keeps the earlier payout list in place.
 */
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPayouts;

public class LoadPayoutsRequestFailedReducer : Reducer<PromoterState, LoadPayoutsActionRequestFailed>
{
    public override PromoterState Reduce(PromoterState state, LoadPayoutsActionRequestFailed action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loaded
        };
    }
}
