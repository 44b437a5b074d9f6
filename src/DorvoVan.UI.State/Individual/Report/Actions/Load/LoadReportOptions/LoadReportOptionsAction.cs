/*
 * Payload for loaded report options: the reports keyed by id, starting as an empty dictionary,
 * plus an optional preferred year used to pick the initial report.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public record LoadReportOptionsAction
{
    public ImmutableSortedDictionary<Guid, ReportData> ReportData { get; init; }
    public int? PreferredYear { get; set; }
    public LoadReportOptionsAction()
    {
        ReportData = ImmutableSortedDictionary<Guid, ReportData>.Empty;
    }
};
