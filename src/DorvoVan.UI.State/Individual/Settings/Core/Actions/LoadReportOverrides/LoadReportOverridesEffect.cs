/*
 * Loads the individual's report overrides when a LoadSettingsActionRequest is dispatched and
 * publishes them as a LoadReportOverridesAction. HandleRequestAsync maps each server model to the
 * local model and splits off the default override, the one without a year, from the per-year ones.
 * It collects report years from ReportState when that already holds report data, and otherwise
 * from a second server call. GetYearRange merges the report and override years into a descending
 * list of years that can be offered for overrides. Failures are handled as in
 * LoadReportConfigurationEffect and end with LoadReportOverridesRequestFailed being dispatched.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportOverrides;

public class LoadReportOverridesEffect : IApiEffect<LoadSettingsActionRequest>
{
    private readonly IIndividualProvider _individualProvider;
    
    private readonly IAdapter<ReportOverridesModel, UserReportOverridesModel> _adapter;

    private readonly ReportServiceClient _client;

    private readonly IState<ReportState> _reportState;
    /// <summary>
    /// ReportState is read only after the overrides call returns, so its report data is taken as it
    /// stands at that point.
    /// </summary>
    public async Task HandleRequestAsync(LoadSettingsActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();
        
        var reportOverrides = (await _client.GetUserReportOverridesAsync(individualId))
            .Select(m => _adapter.ToLocal(m)).ToList();
        
        // First needs at least one override with a null year; if there are several, the first in
        // server order becomes the default.
        var defaultOverride = reportOverrides.First(x => x.Year is null);
        
        // ToImmutableDictionary throws ArgumentException on duplicate keys, so each year may carry
        // at most one override.
        var yearlyOverrides = reportOverrides
            .Where(x => x.Year is not null)
            .ToImmutableDictionary(x => x.Year!.Value, y => y);
        
        var overridesYears = yearlyOverrides.Keys.ToList();

        List<int> reportYears = new();

        // Report years may repeat or come unsorted; GetYearRange uses only their minimum and
        // maximum.
        if (_reportState.Value.ReportData.Count > 0)
        {
            // Use data already available if possible to save the server call
            reportYears = _reportState.Value.ReportData.Values.Select(x => x.Year).ToList();
        }
        else
        {
            // Otherwise pull from back end.
            reportYears = (await _client.GetReportsAsync(individualId)).Select(x => x.Year).ToList();
        }
        
        //pull available years from report as well and get a list of available years (might be first time and no overrides)
        ImmutableList<int> availableOverrideYears = GetYearRange(reportYears, overridesYears);
        
        dispatcher.Dispatch(new LoadReportOverridesAction(defaultOverride, yearlyOverrides, availableOverrideYears));
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadSettingsActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadReportOverridesRequestFailed());
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Returns every year from the earliest report or override year up to the later of one past the
    /// latest report year and the latest override year, newest first. Example: reports in years Y
    /// and Y+2 and an override for Y-1 give min Y-1 and max max(Y+3, Y-1) = Y+3, so Y+3, Y+2, Y+1,
    /// Y, Y-1.
    /// </summary>
    private static ImmutableList<int> GetYearRange(List<int> reportYears, List<int> reportOverrideYears)
    {
        // Enumerable.Range takes a start and a count, so max - min + 1 includes both ends.
        static ImmutableList<int> CreateRange(int min, int max) =>
            Enumerable.Range(min, max - min + 1).OrderDescending().ToImmutableList();

        bool hasReportYears = reportYears.Count != 0;
        bool hasOverrideYears = reportOverrideYears.Count != 0;
        
        switch (hasReportYears)
        {
            // With no report and no override years the result is empty.
            case false when !hasOverrideYears:
                return [];
            // With only override years, the range covers exactly their span and adds no extra
            // year.
            case false:
            {
                int minYear = reportOverrideYears.Min();
                int maxYear = reportOverrideYears.Max();
                return CreateRange(minYear, maxYear);
            }
            // With only report years, one year past the latest report is included; reports Y
            // through Y+2 give Y+3 down to Y.
            case true when !hasOverrideYears:
            {
                int minYear = reportYears.Min();
                int maxYear = reportYears.Max() + 1;
                return CreateRange(minYear, maxYear);
            }
            // With both kinds of year, the range spans both sets and still reaches the year after
            // the latest report even when no override goes that far.
            default:
            {
                int minYear = Math.Min(reportYears.Min(), reportOverrideYears.Min());
                int maxYear = Math.Max(reportYears.Max() + 1, reportOverrideYears.Max());
                return CreateRange(minYear, maxYear);
            }
        }
    }

    public LoadReportOverridesEffect(
        IIndividualProvider individualProvider, 
        IAdapter<ReportOverridesModel, UserReportOverridesModel> adapter,
        ReportServiceClient client,
        IState<ReportState> reportState,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _adapter = adapter;
        _client = client;
        _reportState = reportState;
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
            // Same status mapping as the configuration effect: 408 for an inner TimeoutException,
            // otherwise 499.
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

    private IApiRequestErrorHandler _apiRequestErrorHandler;
}
