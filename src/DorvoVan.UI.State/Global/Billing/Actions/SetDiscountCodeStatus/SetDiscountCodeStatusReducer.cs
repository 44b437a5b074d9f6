using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.SetDiscountCodeStatus;

/// <summary>
/// Marks the discount code as loading
/// </summary>
public class SetDiscountCodeStatusRequestReducer : Reducer<GlobalBillingState, SetDiscountCodeStatusActionRequest>
{
    /// <inheritdoc />
    public override GlobalBillingState Reduce(GlobalBillingState state, SetDiscountCodeStatusActionRequest action)
    {
        // SetItem adds the flag or overwrites it, so a repeated request for the same id does no
        // harm.
        return state with
        {
            DiscountCodesLoading = state.DiscountCodesLoading.SetItem(action.Id, LoadingValue.Loading)
        };
    }
}

/// <summary>
/// Applies the new status to the discount code
/// </summary>
public class SetDiscountCodeStatusReducer : Reducer<GlobalBillingState, SetDiscountCodeStatusAction>
{
    /// <inheritdoc />
    public override GlobalBillingState Reduce(GlobalBillingState state, SetDiscountCodeStatusAction action)
    {
        return state with
        {
            DiscountCodes = state.DiscountCodes.SetItem(action.Id, state.DiscountCodes[action.Id] with { IsEnabled = action.Enabled }),
            DiscountCodesLoading = state.DiscountCodesLoading.SetItem(action.Id, LoadingValue.Loaded),
        };
    }
}

/// <summary>
/// Clears the loading flag of the discount code after a failed status change
/// </summary>
public class SetDiscountCodeStatusFailedReducer : Reducer<GlobalBillingState, SetDiscountCodeStatusFailedAction>
{
    /// <inheritdoc />
    public override GlobalBillingState Reduce(GlobalBillingState state, SetDiscountCodeStatusFailedAction action)
    {
        // The stored code is left as it was, so the screen keeps showing its last known status.
        return state with
        {
            DiscountCodesLoading = state.DiscountCodesLoading.SetItem(action.Id, LoadingValue.Loaded)
        };
    }
}
