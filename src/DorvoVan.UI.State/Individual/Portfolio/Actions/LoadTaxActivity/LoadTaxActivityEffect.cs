/*
 * Reacts to the same portfolio load request as LoadPortfolioStateEffect, so one request starts
 * both effects. It takes the individual's id from the individual provider and fetches tax activity
 * summaries from the report client. It then converts each summary to a local value with the
 * adapter and dispatches at most the five newest years. Errors take the same path as in the
 * portfolio effect: exceptions become an ApiException, the shared handler tries it, and OnError
 * dispatches a failure action that ends the tax activity Loading state.
 */
using System.Collections.Immutable;
using System.Data;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadPortfolioState;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadTaxActivity;

/// <summary>
/// Fetches the list of tax activity from the Report API
/// </summary>
public class LoadTaxActivityEffect : IApiEffect<LoadPortfolioStateRequestAction>
{
    private readonly ReportServiceClient _reportServiceClient;
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<TaxActivityValue, TaxActivitySummaryResponse> _adapter;
    
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    
    public async Task HandleRequestAsync(LoadPortfolioStateRequestAction action, IDispatcher dispatcher)
    {
        // The id comes from the provider, not from the action's IndividualId.
        var individualId = await _individualProvider.GetIndividualId();
        var taxActivitySummaries = await _reportServiceClient.GetTaxActivitySummaryAsync(individualId);

        // Sorting runs after the adapter, so the order follows the local Year. For example, six
        // yearly entries yield the five latest, newest first, and fewer than five entries are all
        // kept.
        dispatcher.Dispatch(new LoadTaxActivityAction
        {
            TaxActivityValues = taxActivitySummaries
                .Select(o => _adapter.ToLocal(o))
                .OrderByDescending(o => o.Year)
                .Take(5) // The UI only needs 5 years of data
                .ToImmutableList()
        });
    }

    public ValueTask OnError(API.Clients.Exceptions.ApiException ex, bool wasErrorCodeHandled, LoadPortfolioStateRequestAction action,
        IDispatcher dispatcher)
    {
        // Dispatched even when the error handler dealt with the code, so
        // LoadTaxActivityFailedReducer still sets TaxActivityLoadingValue to Loaded.
        dispatcher.Dispatch(new LoadTaxActivityFailedRequestAction());

        return ValueTask.CompletedTask;
    }

    public LoadTaxActivityEffect(ReportServiceClient reportServiceClient, IIndividualProvider individualProvider,
        IAdapter<TaxActivityValue, TaxActivitySummaryResponse> adapter, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _reportServiceClient = reportServiceClient;
        _individualProvider = individualProvider;
        _adapter = adapter;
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
            // Only LoadPortfolioStateRequestAction passes ShouldReactToAction, so this cast holds.
            await HandleRequestAsync((LoadPortfolioStateRequestAction)action, dispatcher);
        }
        catch (API.Clients.Exceptions.ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasErrorCodeHandled, (LoadPortfolioStateRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            var isTimeout = ex.InnerException is TimeoutException;
            // Uses 408 for a cancellation that wraps a TimeoutException and 499 for any other
            // cancellation.
            var apiEx = new API.Clients.Exceptions.ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await OnError(apiEx, wasErrorCodeHandled, (LoadPortfolioStateRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Every HttpRequestException is mapped to status 500.
            var apiEx = new API.Clients.Exceptions.ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await OnError(apiEx, wasErrorCodeHandled, (LoadPortfolioStateRequestAction)action, dispatcher);
        }
    }
    #endregion
}
