/*
 * Ends the update's loading state after a failure without touching Promoter, so state keeps
 * whatever promoter it held before the failed request.
 */
using DorvoVan.UI.State.Features.User.Promoter.Actions.UpdatePromoter;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Reducers;

public class UpdatePromoterRequestFailedReducer :
    Reducer<PromoterState, UpdatePromoterActionRequestFailed>
{
    public override PromoterState Reduce(PromoterState state, UpdatePromoterActionRequestFailed action)
    {
        return state with { UpdateLoadingValue = LoadingValue.Loaded };
    }
}
