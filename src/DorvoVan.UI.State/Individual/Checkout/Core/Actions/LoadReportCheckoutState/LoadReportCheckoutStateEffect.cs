using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadCheckoutInfo;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadReportCheckoutState;

/// <summary>
/// Dispatches the requests that load the checkout state for the selected report year.
/// Nothing is dispatched when no report year is specified.
/// </summary>
public class LoadReportCheckoutStateEffect : Effect<LoadReportCheckoutStateAction>
{
    public override Task HandleAsync(LoadReportCheckoutStateAction action, IDispatcher dispatcher)
    {
        var selectedYear = action.Year;

        // With no year there is nothing to price or fetch, so both requests are skipped.
        if (!selectedYear.HasValue)
            return Task.CompletedTask;

        // The checkout calculation and the checkout info request are dispatched together for the
        // same year.
        dispatcher.BulkDispatch([
            new CalculateCheckoutActionRequest(selectedYear),
            new LoadCheckoutInfoActionRequest
            {
                Year = selectedYear.Value
            }
        ]);

        return Task.CompletedTask;
    }
}
