/*
 * Refreshes report options when a report-created event arrives, but only if report state has
 * already left its Unloaded value. It reads the individual id asynchronously and then dispatches a
 * load request. That request passes along the year of the currently selected report, if there is
 * one.
 */
using System.Threading.Tasks;
using DorvoVan.Common.Enums;
using DorvoVan.Messaging.ReportService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;
using DorvoVan.UI.State.Features.Individual.Report.Realtime;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Realtime.Handlers
{
    /// <summary>
    /// Refreshes report options if they have been loaded and a report has been created.
    /// </summary>
    // ReSharper disable once UnusedType.Global
    public class ReportCreatedHandler : IReportUpdatedHandler
    {
        private readonly IIndividualProvider _individualProvider;
        private readonly IState<ReportState> _reportState;

        public ReportCreatedHandler(IIndividualProvider individualProvider, IState<ReportState> reportState)
        {
            _individualProvider = individualProvider;
            _reportState = reportState;
        }

        /// <summary>
        /// Exposes Created as the change type for this handler, even though the event parameter
        /// type is ReportUpdated.
        /// </summary>
        public DataChangeType Change => DataChangeType.Created;
        
        public async Task OnEventReceived(ReportUpdated reportUpdatedEvent, IDispatcher dispatcher)
        {
            // While report state is still Unloaded there are no loaded options to refresh, so the
            // event is ignored and no id lookup happens.
            if (_reportState.Value.LoadingValue == LoadingValue.Unloaded)
                return;
            
            var individualId = await _individualProvider.GetIndividualId();
            
            // PreferredYear uses the null-conditional operator, so when no report is selected the
            // year is null instead of throwing.
            dispatcher.Dispatch(new LoadReportOptionsRequestAction(individualId)
            {
                PreferredYear = _reportState.Value.SelectedReport?.Year
            });
        }
    }
}
