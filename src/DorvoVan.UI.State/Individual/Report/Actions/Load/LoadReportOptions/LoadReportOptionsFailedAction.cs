/*
 * Marker action, dispatched when loading report options ends in an error.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;

public record LoadReportOptionsFailedAction;
