/*
 * Holds what a tax report downloads modal opens with: the preselected category id and, for each
 * category, its download options and CategorizedCount.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals;
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportDownloads;

public record Parameters(
    int SelectedReportCategoryId,
    IEnumerable<(ReportDownloadCategory Category, IImmutableSet<ReportDownloadOption> Options, int CategorizedCount)>
        CategoryReports);
