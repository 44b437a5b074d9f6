/*
 * Success action carrying the year whose report overrides the server deleted.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteReportOverrides;

public record DeleteReportOverridesAction(int Year);
