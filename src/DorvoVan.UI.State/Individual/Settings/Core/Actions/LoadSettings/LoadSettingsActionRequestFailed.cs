/*
 * Empty record that LoadSettingsEffect dispatches when the settings request fails.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;

public record LoadSettingsActionRequestFailed();
