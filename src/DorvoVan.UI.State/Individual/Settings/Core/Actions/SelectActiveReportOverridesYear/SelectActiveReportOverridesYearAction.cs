/*
 * Names the report-overrides year to make active; null clears the active year.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SelectActiveReportOverridesYear;

public record SelectActiveReportOverridesYearAction(int? Year);
