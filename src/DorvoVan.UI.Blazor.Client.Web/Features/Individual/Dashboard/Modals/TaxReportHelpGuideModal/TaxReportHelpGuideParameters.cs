/*
 * Input for the help guide modal: its header text and the chosen download option.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Modals;
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportHelpGuideModal;

public record TaxReportHelpGuideParameters(string Header, ReportDownloadOption ReportDownloadOption);
