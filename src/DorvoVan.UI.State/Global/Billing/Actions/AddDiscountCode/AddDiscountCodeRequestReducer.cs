/*
 * Marks billing state as Loading as soon as a creation request is dispatched, before its effect
 * calls the service.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.AddDiscountCode;

public class AddDiscountCodeRequestReducer: Reducer<GlobalBillingState, AddDiscountCodeActionRequest>
{
    public override GlobalBillingState Reduce(GlobalBillingState state, AddDiscountCodeActionRequest action) =>
        state with {LoadingValue = LoadingValue.Loading};
}
