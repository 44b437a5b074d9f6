/*
 * Loads the report list for the current individual from the report service and turns the result
 * into store actions. A non-empty list becomes a LoadReportOptionsAction with adapted report data
 * and a preferred year; an empty one becomes a LoadReportOptionsEmptyAction. Fluxor calls the
 * explicit IEffect members. HandleAsync runs HandleRequestAsync and converts cancellation and HTTP
 * exceptions into ApiException. Each ApiException goes to the shared error handler and then to
 * OnError, which dispatches LoadReportOptionsFailedAction.
 */
using System.Collections.Immutable;
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Services.StateStorage;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public class LoadReportOptionsRequestEffect : IApiEffect<LoadReportOptionsRequestAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<ReportState> _reportState;
    private readonly ReportServiceClient _client;
    private readonly IStateStorageService _stateStorageService;
    private readonly IAdapter<ReportData, BasicReportInfoDTO> _reportDataAdapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadReportOptionsRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        var response = await _client.GetReportsAsync(individualId);

        if (response.Any())
        {
            // Reads the persisted CachedReportYear of the stored ReportState; this read happens
            // only when reports exist.
            var cachedReportYear = await _stateStorageService.GetPropertyFromStateAsync<int?>("ReportState", nameof(_reportState.Value.CachedReportYear));
            // Precedence is the action's year, then the in-memory cached year, then the persisted
            // year, then 2023. Example: no action year, no in-memory year and a persisted 2022
            // give 2022.
            var preferredYear = action.PreferredYear ?? _reportState.Value.CachedReportYear ?? cachedReportYear ?? 2023;
            dispatcher.Dispatch(new LoadReportOptionsAction()
            {
                ReportData = CreateReportData(response),
                PreferredYear = preferredYear
            });
            return;
        }

        dispatcher.Dispatch(new LoadReportOptionsEmptyAction());
    }

    private ImmutableSortedDictionary<Guid, ReportData> CreateReportData(
        IEnumerable<BasicReportInfoDTO> response)
    {
        // The resulting dictionary is ordered by ReportId, not by year, so LoadReportOptionsEffect
        // picks reports by their Year values.
        return response
            .OrderByDescending(x => x.Year)
            .ToImmutableSortedDictionary(
                x => x.ReportId,
                x => _reportDataAdapter.ToLocal(x));
    }

    /// <summary>
    /// Dispatches the failure action whether or not the error handler dealt with the error code.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadReportOptionsRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(
            new LoadReportOptionsFailedAction());
        return ValueTask.CompletedTask;
    }

    public LoadReportOptionsRequestEffect(IIndividualProvider individualProvider,
        IState<ReportState> reportState,
        ReportServiceClient client,
        IStateStorageService stateStorageService,
        IAdapter<ReportData, BasicReportInfoDTO> reportDataAdapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _reportState = reportState;
        _client = client;
        _stateStorageService = stateStorageService;
        _reportDataAdapter = reportDataAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Limits this effect to LoadReportOptionsRequestAction, which keeps the casts in HandleAsync
    /// valid.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadReportOptionsRequestAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadReportOptionsRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            // The shared handler sees the error first; OnError runs whatever the handler returns.
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, wasErrorCodeHandled, (LoadReportOptionsRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A timeout inside the cancellation maps to 408; any other cancellation maps to 499.
            var code = ex.InnerException is TimeoutException ? 408 : 499;
            var apiEx = new ApiException(ex.Message, code, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await OnError(apiEx, wasErrorCodeHandled, (LoadReportOptionsRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Other HTTP failures are reported with code 500.
            var apiEx = new ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await OnError(apiEx, wasErrorCodeHandled, (LoadReportOptionsRequestAction)action, dispatcher);
        }
    }
}
