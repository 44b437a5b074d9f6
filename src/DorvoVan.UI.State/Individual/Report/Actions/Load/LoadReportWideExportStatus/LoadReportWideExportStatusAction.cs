/*
 * Carries a batch of export status results for one report, defaulting to an empty immutable list
 * when the sender supplies none.
 */
using System;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportWideExportStatus;

public record LoadReportWideExportStatusAction
{
    public Guid ReportId { get; init; }
    public IImmutableList<ExportStatusResult> ExportStatusResults { get; init; } =
        ImmutableList<ExportStatusResult>.Empty;
}
