/*
 * Sets LoadingValue to Loading only when the request is not silent; the default silent request
 * returns the same state instance.
 */
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;

public class LoadPromoterRequestReducer : Reducer<PromoterState, LoadPromoterActionRequest>
{
    public override PromoterState Reduce(PromoterState state, LoadPromoterActionRequest action)
    {
        return (action.Silent) ? state : state with { LoadingValue = LoadingValue.Loading };
    }
}
