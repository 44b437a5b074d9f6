/*
 * Turns an export-changed realtime event into a status lookup and, where relevant, a notification
 * for the user. The handler sends a request action that carries its own TaskCompletionSource and
 * waits for that source to receive a result. It then chooses a snackbar message from the export
 * status in that result.
 */
using System.Threading.Tasks;
using DorvoVan.Messaging.ReportService.Export;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.GetReportExportStatus;
using DorvoVan.UI.State.Features.Individual.Report.Realtime;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Realtime.Handlers
{
    // ReSharper disable once UnusedType.Global
    public class ExportChangedHandler : IExportChangedHandler
    {
        /// <summary>
        /// Shows the ready and failed messages. It is supplied once through the constructor and
        /// used only in OnEventReceived.
        /// </summary>
        private readonly ISnackbarService _snackbarService;

        public ExportChangedHandler(ISnackbarService snackbarService)
        {
            _snackbarService = snackbarService;
        }
        
        public async Task OnEventReceived(ExportChanged @event, IDispatcher dispatcher)
        {
            // The request carries a TaskCompletionSource because a dispatch returns nothing.
            // Nothing in this handler completes it, so the await below finishes only when code
            // handling the action sets a result.
            var statusRequestAction = new GetReportExportStatusActionRequest
            {
                ReportId = @event.ReportId,
                ExportFileId = @event.ExportFileId,
                Result = new TaskCompletionSource<(DorvoVan.UI.State.Features.Individual.Report.Enums.ExportStatus ExportStatus, bool WasErrorCodeHandled)>()
            };
            
            // Dispatch has to come before the await, because the awaited task belongs to the
            // action being sent here.
            dispatcher.Dispatch(statusRequestAction);
            
            var result = await statusRequestAction.Result.Task;

            // Results whose error was already handled produce no notification.
            if (result.WasErrorCodeHandled)
                return;
            
            // Only Completed and Failed produce a message. Any other status leaves the switch
            // without notifying the user.
            switch (result.ExportStatus)
            {
                case DorvoVan.UI.State.Features.Individual.Report.Enums.ExportStatus.Completed:
                    _snackbarService.Add(
                        "Your report is ready to download.",
                        DisplayType.Success,
                        true,
                        false);
                    break;
                case DorvoVan.UI.State.Features.Individual.Report.Enums.ExportStatus.Failed:
                    _snackbarService.Add(
                        "There was an error generating your report. If this problem persists please contact support.",
                        DisplayType.Danger,
                        true,
                        false);
                    break;
            }
        }
    }
}
