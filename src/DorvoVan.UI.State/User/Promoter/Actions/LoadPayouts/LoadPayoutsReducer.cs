/*
 * Stores a successful payout load by replacing the payout list with the action's list and marking
 * the shared LoadingValue as loaded.
 */
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPayouts;

public class LoadPayoutsReducer : Reducer<PromoterState, LoadPayoutsAction>
{
    public override PromoterState Reduce(PromoterState state, LoadPayoutsAction action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loaded,
            Payouts = action.Payouts
        };
    }
}
