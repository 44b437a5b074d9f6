/*
 * Ends the loading state after a failed or skipped calculation. The previous checkout values, line
 * items and totals stay as they were.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;

public class LoadCheckoutFailedReducer : Reducer<CheckoutState, CalculateCheckoutFailedAction>
{
    public override CheckoutState Reduce(CheckoutState state, CalculateCheckoutFailedAction action)
    {
        return state with { LoadingValue = LoadingValue.Loaded };
    }
}
