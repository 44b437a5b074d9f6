/*
 * Handles the realtime market value time series update, an event type from the transactions
 * messaging namespace rather than the report one. It logs the event, then rebuilds the current
 * path by swapping BaseUri for "/" and cutting off the query. Only when that path equals the
 * portfolio page path does it request the market value series again, for the chart's currently
 * selected time period. Elsewhere nothing is dispatched.
 */
using Fluxor;
using DorvoVan.Messaging.TransactionsService.Features.PortfolioTracking;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadMarketValueTimeSeries;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Microsoft.AspNetCore.Components;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Realtime;

public class MarketValueTimeSeriesUpdatedEffect : Fluxor.Effect<MarketValueTimeSeriesUpdated>
{
    private readonly ILogger<MarketValueTimeSeriesUpdatedEffect> _logger;
    private readonly IState<PortfolioState> _portfolioState;
    private readonly NavigationManager _navigationManager;

    public MarketValueTimeSeriesUpdatedEffect(
        ILogger<MarketValueTimeSeriesUpdatedEffect> logger,
        IState<PortfolioState> portfolioState,
        NavigationManager navigationManager
    )
    {
        this._logger = logger;
        this._portfolioState = portfolioState;
        this._navigationManager = navigationManager;
    }

    public override Task HandleAsync(MarketValueTimeSeriesUpdated action, IDispatcher dispatcher)
    {
        _logger.LogInformation($"[Realtime] - Event received for MarketValueTimeSeriesUpdated");

        var currentPath = _navigationManager.Uri.Replace(_navigationManager.BaseUri, "/").Split("?").FirstOrDefault();
        var isOnPortfolio = currentPath == "/individual/portfolio";

        if (isOnPortfolio)
        {
            // The selected time period comes from PortfolioState at the moment the event arrives,
            // so the reload follows the user's current chart choice.
            dispatcher.Dispatch(new LoadMarketValueTimeSeriesRequestAction(_portfolioState.Value.ChartValues.SelectedTimePeriod));
        }

        return Task.CompletedTask;
    }
}
