/*
 * Empty record that signals a failed report overrides load.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadReportOverrides;

public record LoadReportOverridesRequestFailed();
