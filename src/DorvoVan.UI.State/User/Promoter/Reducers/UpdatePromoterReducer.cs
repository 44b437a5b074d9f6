/*
 * Stores the promoter returned by a successful update and marks the update Loaded, replacing the
 * whole Promoter value with the one carried by the action.
 */
using DorvoVan.UI.State.Features.User.Promoter.Actions.UpdatePromoter;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Reducers;

public class UpdatePromoterReducer :
    Reducer<PromoterState, UpdatePromoterAction>
{
    public override PromoterState Reduce(PromoterState state, UpdatePromoterAction action)
    {
        return state with { Promoter = action.Promoter, UpdateLoadingValue = LoadingValue.Loaded };
    }
}
