/*
 * Action dispatched once a report requested from an email link has been downloaded successfully.
 */
using System.Diagnostics;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadReportFromEmail;

[DebuggerDisplay(
	$"{nameof(DownloadReportFromEmailAction)} executed after the report is successfully downloaded")]
public record DownloadReportFromEmailAction;
