/*
 * Marks a successful email download by ending the loading state and clearing the failure flag; the
 * stored error message is left as it was.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadReportFromEmail;

public class DownloadReportFromEmailReducer : Reducer<ReportState, DownloadReportFromEmailAction>
{
    public override ReportState Reduce(ReportState state, DownloadReportFromEmailAction action)
    {
        return state with
        {
            EmailDownloadLoadingValue = LoadingValue.Loaded,
            DownloadingReportFromEmailFailed = false,
        };
    }
}
