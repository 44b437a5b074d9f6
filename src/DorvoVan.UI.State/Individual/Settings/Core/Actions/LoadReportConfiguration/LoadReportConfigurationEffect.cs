/*
 * Loads the individual's report configuration when a LoadSettingsActionRequest is dispatched and
 * turns it into a LoadReportConfigurationAction. Fluxor checks ShouldReactToAction first.
 * HandleAsync then runs HandleRequestAsync, which resolves the individual id, calls the report
 * service and maps the server country to the local Country through the adapter. ApiException,
 * TaskCanceledException and HttpRequestException failures are turned into ApiException where
 * needed and passed to the error handler. OnError then dispatches
 * LoadReportConfigurationFailedAction so the reducer can end the loading state.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportConfiguration;

public class LoadReportConfigurationEffect : IApiEffect<LoadSettingsActionRequest>
{
    private readonly IIndividualProvider _individualProvider;

    private readonly ReportServiceClient _client;

    private readonly IAdapter<Country, CountryEnumObject> _countryAdapter;

    public async Task HandleRequestAsync(LoadSettingsActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        var config = await _client.GetIndividualReportConfigurationAsync(individualId);
        // FrozenReportYear is passed through unchanged and may be null; only Country goes through
        // the adapter.
        dispatcher.Dispatch(new LoadReportConfigurationAction(_countryAdapter.ToLocal(config.Country), config.FrozenReportYear));
    }

    /// <summary>
    /// Dispatches the failure action whether or not the error handler handled the code, so the
    /// loading flag is cleared either way.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadSettingsActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadReportConfigurationFailedAction());
        return ValueTask.CompletedTask;
    }

    public LoadReportConfigurationEffect(
        IIndividualProvider individualProvider, 
        ReportServiceClient client,
        IAdapter<Country, CountryEnumObject> countryAdapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _countryAdapter = countryAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadSettingsActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadSettingsActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasErrorCodeHandled, (LoadSettingsActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose inner exception is a TimeoutException becomes status 408; any
            // other cancellation is reported as 499.
            var isTimeout = ex.InnerException is TimeoutException;
            var apiException = new ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasErrorCodeHandled, (LoadSettingsActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Request failures that produced no ApiException are reported as status 500.
            var apiException = new ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, wasErrorCodeHandled, (LoadSettingsActionRequest)action, dispatcher);
        }
    }

    /// <summary>
    /// Set only in the constructor and used by HandleAsync before OnError is called.
    /// </summary>
    private IApiRequestErrorHandler _apiRequestErrorHandler;
}
