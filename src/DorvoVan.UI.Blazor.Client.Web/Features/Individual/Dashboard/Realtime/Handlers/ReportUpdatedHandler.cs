/*
 * Handles a realtime report-updated event by refreshing or dropping the client's copy of that
 * report. It skips the event unless report state is loaded, the report id is in ReportData, and
 * that report's own entry is loaded. If the report is the selected one, its options are reloaded
 * for the current individual, keeping its year. Any other report is unloaded instead.
 */
using DorvoVan.Common.Enums;
using DorvoVan.Messaging.ReportService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;
using DorvoVan.UI.State.Features.Individual.Report.Actions.UnloadReport;
using DorvoVan.UI.State.Features.Individual.Report.Realtime;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Realtime.Handlers;

public class ReportUpdatedHandler : IReportUpdatedHandler
{
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<ReportState> _reportState;

    public ReportUpdatedHandler(IIndividualProvider individualProvider,
        IState<ReportState> reportState)
    {
        _individualProvider = individualProvider;
        _reportState = reportState;
    }

    public DataChangeType Change => DataChangeType.Updated;

    public async Task OnEventReceived(ReportUpdated reportUpdatedEvent, IDispatcher dispatcher)
    {
        if (_reportState.Value.LoadingValue == LoadingValue.Unloaded)
        {
            return;
        }

        if (_reportState.Value.ReportData.ContainsKey(reportUpdatedEvent.ReportId) is false)
        {
            return;
        }

        // A report whose own entry is still unloaded has no data to refresh, so nothing is
        // dispatched.
        if (_reportState.Value.ReportData[reportUpdatedEvent.ReportId].LoadingValue == LoadingValue.Unloaded)
        {
            return;
        }

        if (_reportState.Value.SelectedReportId == reportUpdatedEvent.ReportId)
        {
            var individualId = await _individualProvider.GetIndividualId();
            // PreferredYear is the selected report's Year, or null when SelectedReport is null.
            dispatcher.Dispatch(new LoadReportOptionsRequestAction(individualId)
                { PreferredYear = _reportState.Value.SelectedReport?.Year });
        }
        else
        {
            dispatcher.Dispatch(new UnloadReportAction { SelectedReportId = reportUpdatedEvent.ReportId });
        }
    }
}
