/*
 * Message that carries one report's download options, grouped by category. The reducer stores it
 * under SelectedReportId, and it defaults to an empty dictionary.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadCategoryReports;

public record LoadCategoryReportsAction
{
    public Guid SelectedReportId { get; init; }
    
    public IImmutableDictionary<ReportDownloadCategory, IImmutableSet<ReportDownloadOption>> CategoryReports { get; init; } 
        = ImmutableDictionary<ReportDownloadCategory, IImmutableSet<ReportDownloadOption>>.Empty;
}
