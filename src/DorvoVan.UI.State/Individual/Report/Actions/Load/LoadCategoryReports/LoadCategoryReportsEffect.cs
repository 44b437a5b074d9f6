/*
 * Fetches a report's export options whenever a LoadReportRequestAction is dispatched. It converts
 * them to local category and option types, drops options that must not be offered, and dispatches
 * LoadCategoryReportsAction. HandleRequestAsync does the work, and the explicit IEffect members
 * route the action to it. Transport failures become ApiException before they go to the error
 * handler and then to OnError. The filter reads the current ReportState, so its outcome depends on
 * what the store holds when the response arrives.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;
using Fluxor;
using System.Collections.Immutable;
using System.Net.Http;
using ExportOption = DorvoVan.UI.API.Clients.ReportService.ExportOption;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadCategoryReports;

public class LoadCategoryReportsEffect : IApiEffect<LoadReportRequestAction>
{
    private readonly IAdapter<ReportDownloadCategory, ExportCategoryEnumObject> _reportDownloadCategoryAdapter;

    private readonly IAdapter<ReportDownloadOption, ExportOption> _reportDownloadOptionAdapter;
    
    private readonly IIndividualProvider _individualProvider;

    private readonly IState<ReportState> _reportState;

    private readonly ReportServiceClient _client;

    // The IRS 8949 report type in ExportType enum
    private const int IRS_8949_EXPORT_TYPE_VALUE = 100;
    // Disables the IRS 8949 option when tx count is above 10,000
    private const int IRS_8949_TX_COUNT_DISPLAY_THRESHOLD = 10000;

    /// <summary>
    /// Set only in the constructor. HandleAsync uses it to decide whether a failure is handled
    /// centrally before OnError runs.
    /// </summary>
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadReportRequestAction action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        var reports = await _client.GetExportOptionsAsync(individualId, action.SelectedReportId);

        // Each server entry becomes one dictionary key. If two entries map to the same local
        // category, ToImmutableDictionary throws ArgumentException, which none of the catch blocks
        // in HandleAsync catches.
        var categoryReports = reports
            .ToImmutableDictionary(x => _reportDownloadCategoryAdapter.ToLocal(x.Category),
                x => GetOptionsSet(x.Options));

        dispatcher.Dispatch(new LoadCategoryReportsAction()
        {
            SelectedReportId = action.SelectedReportId,
            CategoryReports = categoryReports
        });
    }

    /// <summary>
    /// Options that are equal by the set's equality collapse into one. An empty or fully filtered
    /// list yields an empty set under its category, not a missing key.
    /// </summary>
    private IImmutableSet<ReportDownloadOption> GetOptionsSet(IEnumerable<ExportOption> options)
    {
        return options
            .Where(ShouldDisplay)
            .Select(option => _reportDownloadOptionAdapter.ToLocal(option))
            .ToImmutableHashSet();
    }

    private bool ShouldDisplay(ExportOption exportOption)
    {
        if (exportOption.ExportType!.Value!.GetValueOrDefault() == IRS_8949_EXPORT_TYPE_VALUE)
        {
            // Uses the store's current SelectedReport, not the report named by the action. The
            // comparison is strict: 10,001 transactions hides the option and 10,000 shows it. A
            // null SelectedReport or count makes the lifted comparison false, so the option stays.
            if (this._reportState.Value.SelectedReport?.TotalTxCount > IRS_8949_TX_COUNT_DISPLAY_THRESHOLD)
            {
                return false;
            }
        }

        return true;
    }

    public LoadCategoryReportsEffect(IAdapter<ReportDownloadCategory, ExportCategoryEnumObject> reportDownloadCategoryAdapter,
        IAdapter<ReportDownloadOption, ExportOption> reportDownloadOptionAdapter,
        IIndividualProvider individualProvider,
        IState<ReportState> reportState,
        ReportServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _reportDownloadCategoryAdapter = reportDownloadCategoryAdapter;
        _reportDownloadOptionAdapter = reportDownloadOptionAdapter;
        _individualProvider = individualProvider;
        _reportState = reportState;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadReportRequestAction;
    
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadReportRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            // The handler is asked first, and its answer goes to OnError as willHandle. OnError is
            // reached through the interface cast because this class does not declare it.
            var willHandle = await _apiRequestErrorHandler.TryHandleError(ex);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(ex, willHandle, (LoadReportRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A TaskCanceledException wrapping a TimeoutException, as HttpClient raises on a
            // timeout, maps to 408. Any other cancellation maps to 499.
            var isTimedOut = ex.InnerException is TimeoutException;
            var apiException = new ApiException(ex.Message, isTimedOut ? 408 : 499, ex);
            var willHandle = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiException, willHandle, (LoadReportRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Any HttpRequestException is reported as status 500, whatever its cause.
            var apiException = new ApiException(ex.Message, 500, ex);
            var willHandle = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadReportRequestAction>)this).OnError(apiException, willHandle, (LoadReportRequestAction)action, dispatcher);
        }
    }
}
