/*
 * Removes one cached export status from report state. The entry is keyed by the pair of report id
 * and export type, and the reducer leaves state unchanged when no such entry exists.
 */
using System;
using DorvoVan.Common;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions;

public record ResetExportStatusAction
{
    public Guid ReportId { get; init; }
    public ExportType ExportType { get; init; }
}

public class ResetExportStatusReducer : Reducer<ReportState, ResetExportStatusAction>
{
    public override ReportState Reduce(
        ReportState state,
        ResetExportStatusAction action)
    {
        var key = (action.ReportId, action.ExportType);
        // When the key is absent, returning the same state instance avoids building a new state
        // record for a no-op.
        if (!state.ExportStatusResults.ContainsKey(key))
        {
            return state;
        }

        return state with
        {
            ExportStatusResults = state.ExportStatusResults.Remove(key)
        };
    }
}
