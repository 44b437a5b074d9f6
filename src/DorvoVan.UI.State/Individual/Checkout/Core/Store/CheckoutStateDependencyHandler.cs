/*
 * Ties checkout loading to the report state. Checkout counts as ready only once reports are
 * loaded, the load action carries the report's selected year, and changes to report state reach
 * the given callback.
 */
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadReportCheckoutState;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;

public class CheckoutStateDependencyHandler : IStateDependencyHandler<CheckoutState>
{
    private readonly IStateLoader<ReportState> _reportState;

    public CheckoutStateDependencyHandler(IStateLoader<ReportState> reportState)
    {
        _reportState = reportState;
    }

    /// <summary>
    /// The year is read from report state at the moment of the call, not when the handler is built.
    /// </summary>
    public object CreateLoadStateAction() => new LoadReportCheckoutStateAction(_reportState.Value.SelectedReportYear);

    public bool CheckDependencies() => _reportState.LoadingState == LoadingValue.Loaded;

    public IDisposable Subscribe(Action callback) => new DisposableGroup(new List<IDisposable>
        {
            _reportState.Subscribe(callback)
        });
}
