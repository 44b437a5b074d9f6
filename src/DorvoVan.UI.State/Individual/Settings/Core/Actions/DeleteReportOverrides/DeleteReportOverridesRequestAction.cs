/*
 * Request action asking the delete effect to remove report overrides for Year.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteReportOverrides;

public record DeleteReportOverridesRequestAction(int Year);
