/*
 * Stores a loaded promoter and sets the shared LoadingValue to loaded; the payouts are filled
 * later by the chained payout request.
 */
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;

public class LoadPromoterReducer : Reducer<PromoterState, LoadPromoterAction>
{
    public override PromoterState Reduce(PromoterState state, LoadPromoterAction action)
    {
        return state with
        {
            Promoter = action.Promoter,
            LoadingValue = LoadingValue.Loaded
        };
    }
}
