/*
 * Stores the newly created discount code under its Id and ends the loading state.
 */
using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.AddDiscountCode;

public class AddDiscountCodeReducer: Reducer<GlobalBillingState, AddDiscountCodeAction>
{
    public override GlobalBillingState Reduce(GlobalBillingState state, AddDiscountCodeAction action)
    {
        // Add rejects an Id already present with a different value, unlike SetItem.
        var discountCodes = state.DiscountCodes.Add(action.DiscountCode.Id, action.DiscountCode);
        return state with {DiscountCodes = discountCodes, LoadingValue = LoadingValue.Loaded};
    }
}
