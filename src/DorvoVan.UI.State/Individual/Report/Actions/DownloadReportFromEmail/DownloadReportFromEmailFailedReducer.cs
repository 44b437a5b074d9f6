/*
 * Records a failed email download: it ends the loading state, sets the failure flag and stores the
 * message from the failure action, which may be null.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadReportFromEmail;

public class DownloadReportFromEmailFailedReducer : Reducer<ReportState, DownloadReportFromEmailRequestFailed>
{
    public override ReportState Reduce(ReportState state, DownloadReportFromEmailRequestFailed action)
    {
        return state with
        {
            EmailDownloadLoadingValue = LoadingValue.Loaded,
            DownloadingReportFromEmailFailed = true,
			ReportDownloadErrorMessage = action.Message
        };
    }
}
