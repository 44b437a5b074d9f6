/*
 * Handles a realtime report-deleted event by dispatching a DeleteReportRequestAction for that
 * report. Change ties this handler to Deleted events. The event is ignored while report state is
 * unloaded or when the report id is missing from ReportData. All paths finish synchronously and
 * return a completed task.
 */
using DorvoVan.Common.Enums;
using DorvoVan.Messaging.ReportService;
using DorvoVan.UI.State.Features.Individual.Report.Actions.DeleteReport;
using DorvoVan.UI.State.Features.Individual.Report.Realtime;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Realtime.Handlers;

public class ReportDeletedHandler : IReportUpdatedHandler
{
    private readonly IState<ReportState> _reportState;

    public ReportDeletedHandler(IState<ReportState> reportState)
    {
        _reportState = reportState;
    }

    public DataChangeType Change => DataChangeType.Deleted;

    public Task OnEventReceived(ReportUpdated reportUpdatedEvent, IDispatcher dispatcher)
    {
        if (_reportState.Value.LoadingValue == LoadingValue.Unloaded)
        {
            return Task.CompletedTask;
        }

        // An id that is absent from ReportData is skipped, so the delete action is dispatched only
        // for reports this client already holds.
        if (_reportState.Value.ReportData.ContainsKey(reportUpdatedEvent.ReportId) is false)
        {
            return Task.CompletedTask;
        }

        dispatcher.Dispatch(new DeleteReportRequestAction { SelectedReportId = reportUpdatedEvent.ReportId });

        return Task.CompletedTask;
    }
}
