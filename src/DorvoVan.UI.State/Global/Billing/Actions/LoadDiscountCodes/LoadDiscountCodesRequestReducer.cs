/*
 * Sets billing state to Loading when a load request is dispatched, before the effect fetches the
 * codes.
 */
using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.LoadDiscountCodes;

public class LoadDiscountCodesRequestReducer: Reducer<GlobalBillingState, LoadDiscountCodesActionRequest>
{
    public override GlobalBillingState Reduce(GlobalBillingState state, LoadDiscountCodesActionRequest action) =>
        state with {LoadingValue = LoadingValue.Loading};
}
