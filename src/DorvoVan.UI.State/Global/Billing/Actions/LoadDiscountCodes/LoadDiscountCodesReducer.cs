/*
 * Replaces the whole discount-code dictionary with the loaded list keyed by Id, discarding earlier
 * entries, and sets the state to Loaded.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Billing.Actions.LoadDiscountCodes;

public class LoadDiscountCodesReducer: Reducer<GlobalBillingState, LoadDiscountCodesAction>
{
    public override GlobalBillingState Reduce(GlobalBillingState state, LoadDiscountCodesAction action)
    {
        // ToImmutableDictionary throws if two loaded codes share an Id.
        var discountCodes = action.DiscountCodes.ToImmutableDictionary(o => o.Id, o => o);
        return state with {DiscountCodes = discountCodes, LoadingValue = LoadingValue.Loaded};
    }
}
