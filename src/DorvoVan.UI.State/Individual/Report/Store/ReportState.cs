/*
 * Immutable Fluxor state for the individual's reports: loaded reports keyed by id, the selected
 * id, loading and failure flags for report loading and emailed downloads, and export status per
 * report and export type. Derived members read the selected report, a report for a given year, and
 * whether any report exists. Unload resets everything to Empty while carrying the selected
 * report's year into CachedReportYear.
 */
using System.Collections.Immutable;
using DorvoVan.Common;
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Middleware;

namespace DorvoVan.UI.State.Features.Individual.Report.Store;

public record ReportState : ILoadable<ReportState>
{
    public const int ActiveYear = 2023;
    
    
    public Guid? SelectedReportId { get; init; }
    
    [Persist] 
    public int? CachedReportYear { get; init; }

    public ImmutableSortedDictionary<Guid, ReportData> ReportData { get; init; } =
        ImmutableSortedDictionary<Guid, ReportData>.Empty;
    
    public LoadingValue EmailDownloadLoadingValue { get; init; }
    public bool DownloadingReportFromEmailFailed { get; init; }
    public string? ReportDownloadErrorMessage { get; init; }
    public bool LoadReportsFailed { get; init; }
    
    public IImmutableDictionary<(Guid reportId, ExportType exportType), ExportStatusResult> ExportStatusResults { get; init; } = ImmutableDictionary<(Guid reportId, ExportType exportType), ExportStatusResult>.Empty;
    
    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    /// If nothing is selected, or the selected id is missing from ReportData, CachedReportYear
    /// becomes null.
    /// </summary>
    public ReportState Unload()
    {
        return Empty with
        {
            CachedReportYear = SelectedReport?.Year
        };
    }
    
    /// <summary>
    /// Expression-bodied, so each read builds a new instance with an empty dictionary and
    /// LoadingValue.Unloaded.
    /// </summary>
    public static ReportState Empty => new()
    {
        ReportData = ImmutableSortedDictionary<Guid, ReportData>.Empty,
        LoadingValue = LoadingValue.Unloaded
    };
    
    public bool HasReportsAvailable => ReportData.Any();

    /// <summary>
    /// Returns null both when no id is selected and when that id is no longer in ReportData, so a
    /// stale selection never reaches the throwing indexer.
    /// </summary>
    public ReportData? SelectedReport
    {
        get
        {
            if (SelectedReportId is not null && ReportData.ContainsKey(SelectedReportId.Value))
            {
                return ReportData[SelectedReportId.Value];
            }
            return null;
        }
    }

    public int? SelectedReportYear => SelectedReport?.Year;

    /// <summary>
    /// Entries are ordered by Guid key, so if several reports share a year the one with the
    /// smallest id wins; null when none match.
    /// </summary>
    public ReportData? ReportForYear(int year)
    {
        return ReportData.Values
            .FirstOrDefault(report => report.Year == year);
    }

    /// <summary>
    /// Per-element visibility of the side pane for the empty state, built anew for each state
    /// instance.
    /// </summary>
    public readonly IImmutableDictionary<SidePaneElement, bool> SidePaneVisibleInEmptyState = new Dictionary<SidePaneElement, bool>
    {
        { SidePaneElement.BasicInformation, true },
        { SidePaneElement.UsageAndPlan, true },
        { SidePaneElement.ReportDownloads, false },
        { SidePaneElement.Help, false },
        { SidePaneElement.AffiliateProgram, true },
        { SidePaneElement.TaxChecklist, true }
    }
        .ToImmutableDictionary();
}
