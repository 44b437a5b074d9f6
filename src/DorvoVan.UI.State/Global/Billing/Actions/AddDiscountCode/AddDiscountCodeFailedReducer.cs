/*
 * After a failed creation, sets the loading marker back to Loaded and leaves the stored discount
 * codes as they were.
 */
using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.AddDiscountCode;

using Fluxor;

public class AddDiscountCodeFailedReducer : Reducer<GlobalBillingState, AddDiscountCodeRequestFailed>
{
    public override GlobalBillingState Reduce(GlobalBillingState state, AddDiscountCodeRequestFailed action) =>
        state with {LoadingValue = LoadingValue.Loaded};
}
