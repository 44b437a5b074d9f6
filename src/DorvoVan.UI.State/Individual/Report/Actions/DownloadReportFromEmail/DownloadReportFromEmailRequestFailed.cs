/*
 * Failure action for the email download; the failed reducer stores Message in
 * ReportDownloadErrorMessage.
 */
using System.Diagnostics;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadReportFromEmail;

[DebuggerDisplay(
	$"{nameof(DownloadReportFromEmailRequestFailed)} executed after an API request was not able to successfully process")]
public record DownloadReportFromEmailRequestFailed
{
    public string? Message { get; init; }
}
