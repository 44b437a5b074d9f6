/*
 * On a failed promoter load, sets the shared LoadingValue to loaded and keeps any earlier promoter
 * and payouts in place.
 */
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;

public class LoadPromoterRequestFailedReducer : Reducer<PromoterState, LoadPromoterActionRequestFailed>
{
    public override PromoterState Reduce(PromoterState state, LoadPromoterActionRequestFailed action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loaded
        };
    }
}
