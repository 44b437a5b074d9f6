/*
 * Sets the shared LoadingValue to Loading only for non-silent payout requests; silent ones, which
 * are the default, return the state unchanged.
 */
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPayouts;

public class LoadPayoutsRequestReducer : Reducer<PromoterState, LoadPayoutsActionRequest>
{
    public override PromoterState Reduce(PromoterState state, LoadPayoutsActionRequest action)
    {
        return (action.Silent) ? state : state with { LoadingValue = LoadingValue.Loading };
    }
}
