/*
 * Keeps the latest export status for each report and export type in the report state.
 */
using DorvoVan.Common;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Actions.GenerateExport;

public class GenerateExportReducer : Reducer<ReportState, GenerateExportAction>
{
	public override ReportState Reduce(
		ReportState state, GenerateExportAction action)
	{
		// SetItem replaces any entry with the same pair, so exporting the same report in the same
		// type again overwrites the earlier status, while the report's other types keep their own
		// entries.
		var key = (action.ReportId,
			action.ExportStatusResult.ExportType);

		return state with
		{
			ExportStatusResults = state.ExportStatusResults.SetItem(key,
				action.ExportStatusResult)
		};
	}
}
