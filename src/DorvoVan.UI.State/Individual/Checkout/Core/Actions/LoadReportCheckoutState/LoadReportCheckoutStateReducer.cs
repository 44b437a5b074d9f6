/*
 * Marks the whole checkout state as Loading, separate from CheckoutInfo's own flag, and does so
 * even when Year is null.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadReportCheckoutState;

public class LoadReportCheckoutStateReducer : Reducer<CheckoutState, LoadReportCheckoutStateAction>
{
    public override CheckoutState Reduce(CheckoutState state, LoadReportCheckoutStateAction action) =>
        state with
        {
            LoadingValue = LoadingValue.Loading
        };
}
