/*
 * Handles the realtime event that the cost basis time series changed. It derives the current
 * root-relative path from the navigation manager, with any query removed, and compares it with the
 * portfolio page path. Only on that page does it dispatch a reload of the cost basis series, for
 * the time period currently selected in the chart values. On any other page the event is only
 * logged and nothing is dispatched.
 */
using Fluxor;
using DorvoVan.Messaging.ReportService;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadCostBasisTimeSeries;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Microsoft.AspNetCore.Components;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Realtime;

public class CostBasisTimeSeriesUpdatedEffect : Fluxor.Effect<CostBasisTimeSeriesUpdated>
{
    private readonly ILogger<CostBasisTimeSeriesUpdatedEffect> _logger;
    private readonly IState<PortfolioState> _portfolioState;
    private readonly NavigationManager _navigationManager;

    public CostBasisTimeSeriesUpdatedEffect(
        ILogger<CostBasisTimeSeriesUpdatedEffect> logger,
        IState<PortfolioState> portfolioState,
        NavigationManager navigationManager
    )
    {
        this._logger = logger;
        this._portfolioState = portfolioState;
        this._navigationManager = navigationManager;
    }

    public override Task HandleAsync(CostBasisTimeSeriesUpdated action, IDispatcher dispatcher)
    {
        _logger.LogInformation($"[Realtime] - Event received for CostBasisTimeSeriesUpdated");

        // With BaseUri replaced by "/" and the query split off, BaseUri plus
        // individual/portfolio?x=1 yields /individual/portfolio. Any deeper path, such as
        // /individual/portfolio/details, fails the exact comparison below.
        var currentPath = _navigationManager.Uri.Replace(_navigationManager.BaseUri, "/").Split("?").FirstOrDefault();
        var isOnPortfolio = currentPath == "/individual/portfolio";

        if (isOnPortfolio)
        {
            // The period is read from state at dispatch time, so the reload matches whatever
            // period the chart shows now rather than any value carried by the event.
            dispatcher.Dispatch(new LoadCostBasisTimeSeriesRequestAction(_portfolioState.Value.ChartValues.SelectedTimePeriod));
        }

        return Task.CompletedTask;
    }
}
