/*
 * Runs when the download request is dispatched, putting the email download into the loading state
 * and clearing any earlier failure flag before the effect reports its outcome.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadReportFromEmail;

public class DownloadReportFromEmailRequestReducer : Reducer<ReportState, DownloadReportFromEmailActionRequest>
{
    public override ReportState Reduce(ReportState state, DownloadReportFromEmailActionRequest action)
    {
        return state with
        {
            EmailDownloadLoadingValue = LoadingValue.Loading,
            DownloadingReportFromEmailFailed = false
        };
    }
}
