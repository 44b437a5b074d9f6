/*
 * On a failed checkout info load, marks CheckoutInfo as Loaded so it no longer reports loading;
 * its other fields keep their previous values.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadCheckoutInfo;

public class LoadCheckoutInfoFailedReducer : Reducer<CheckoutState, LoadCheckoutInfoFailedAction>
{ 
    public override CheckoutState Reduce(CheckoutState state, LoadCheckoutInfoFailedAction action) =>
        state with
        {
            CheckoutInfo = state.CheckoutInfo with
            {
                LoadingValue = LoadingValue.Loaded
            }
        };
}
