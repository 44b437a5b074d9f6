/*
 * Requests report options for an individual as a ReportState load action; PreferredYear overrides
 * cached years when the initial report is chosen.
 */
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public record LoadReportOptionsRequestAction([DependsOn("IndividualId")] Guid IndividualId) : ILoadAction<ReportState>
{
    public int? PreferredYear { get; set; }
}
