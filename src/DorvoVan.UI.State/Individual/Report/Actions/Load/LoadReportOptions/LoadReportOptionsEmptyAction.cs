/*
 * Marker action, dispatched when the reports request returns no reports.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public record LoadReportOptionsEmptyAction;
