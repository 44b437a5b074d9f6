/*
 * Payload-free action dispatched by the delete effect when that request fails.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteReportOverrides;

public record DeleteReportOverridesRequestFailedAction;
