/*
 * Reacts to a portfolio load request by reading the saved NFT alert dismissal flag from state
 * storage, then dispatching chart data, asset holdings and portfolio state actions in one bulk
 * dispatch. The IEffect entry point catches API, cancellation and HTTP exceptions. It turns the
 * last two into an ApiException with a status code, lets the shared error handler try that code,
 * and then calls OnError. OnError dispatches a failure action, so the failed reducer ends the
 * Loading state.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadChartData;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Services.StateStorage;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadPortfolioState;

public class LoadPortfolioStateEffect : IApiEffect<LoadPortfolioStateRequestAction>
{
    private readonly IStateStorageService _stateStorageService;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadPortfolioStateRequestAction action, IDispatcher dispatcher)
    {
        // The flag is looked up by the state name and the property name, so both strings must
        // match how the portfolio state was stored.
        var userClosedNftAlert = await
            _stateStorageService.GetPropertyFromStateAsync<bool>("PortfolioState", nameof(PortfolioState.UserClosedNftAlert));

        // The chart data request is fixed to a one-year period here, and the request's
        // IndividualId is not passed on to either load action.
        dispatcher.BulkDispatch(new LoadChartDataRequestAction(TimePeriod.Year),
            new LoadAssetHoldingsRequestAction(),
            new LoadPortfolioStateAction { UserClosedNftAlert  = userClosedNftAlert });
    }
    
    public ValueTask OnError(API.Clients.Exceptions.ApiException ex, bool wasErrorCodeHandled,
        LoadPortfolioStateRequestAction action, IDispatcher dispatcher)
    {

        // Dispatched whether or not the error handler dealt with the code, so LoadingValue always
        // moves from Loading to Loaded once an error is caught.
        dispatcher.Dispatch(new LoadPortfolioStateRequestFailed());

        return ValueTask.CompletedTask;
    }

    public LoadPortfolioStateEffect(IStateStorageService stateStorageService, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _stateStorageService = stateStorageService;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    
    #region IEffect Implementation

    /// <inheritdoc />
    bool IEffect.ShouldReactToAction(object action) => action is LoadPortfolioStateRequestAction;

    /// <inheritdoc />
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            // Fluxor calls this only after ShouldReactToAction has accepted the action, so the
            // cast to LoadPortfolioStateRequestAction holds.
            await HandleRequestAsync((LoadPortfolioStateRequestAction)action, dispatcher);
        }
        catch (API.Clients.Exceptions.ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasErrorCodeHandled, (LoadPortfolioStateRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation that wraps a TimeoutException is reported as 408, and any other
            // cancellation as 499, so the error handler sees different codes for the two cases.
            var isTimeout = ex.InnerException is TimeoutException;
            var apiEx = new API.Clients.Exceptions.ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await OnError(apiEx, wasErrorCodeHandled, (LoadPortfolioStateRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Every HttpRequestException is reported as status 500, whatever its cause.
            var apiEx = new API.Clients.Exceptions.ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await OnError(apiEx, wasErrorCodeHandled, (LoadPortfolioStateRequestAction)action, dispatcher);
        }
    }
    #endregion
}
