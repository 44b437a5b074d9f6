/*
 * Unloads one report by replacing its ReportData entry with a fresh record that keeps only Id,
 * Year and ReportStatus.
 */
using System;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.UnloadReport;

public record UnloadReportAction
{
    public Guid SelectedReportId { get; init; }
}

public class UnloadReportReducer : Reducer<ReportState, UnloadReportAction>
{
    public override ReportState Reduce(ReportState state, UnloadReportAction action)
    {
        // The id must already be a key in ReportData, since the indexer throws otherwise. Every
        // other property takes whatever ReportData defaults to.
        var reportData = new ReportData
        {
            Id = state.ReportData[action.SelectedReportId].Id,
            Year = state.ReportData[action.SelectedReportId].Year,
            ReportStatus = state.ReportData[action.SelectedReportId].ReportStatus
        };

        var newReportData =
            state.ReportData.SetItem(action.SelectedReportId, reportData);

        return state with
        {
            ReportData = newReportData
        };
    }
}
