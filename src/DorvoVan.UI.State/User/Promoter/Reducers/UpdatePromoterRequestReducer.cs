/*
 * Marks the promoter update as in progress when the request is dispatched. UpdatePromoterReducer
 * or the failure reducer later sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.User.Promoter.Actions.UpdatePromoter;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Reducers;

public class UpdatePromoterRequestReducer :
    Reducer<PromoterState, UpdatePromoterActionRequest>
{
    public override PromoterState Reduce(PromoterState state, UpdatePromoterActionRequest action)
    {
        return state with { UpdateLoadingValue = LoadingValue.Loading };
    }
}
