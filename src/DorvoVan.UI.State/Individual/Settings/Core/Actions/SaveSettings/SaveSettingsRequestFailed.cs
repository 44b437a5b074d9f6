/*
 * Marks a failed settings save and is dispatched together with reloads of settings and individual.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SaveSettings;

public record SaveSettingsRequestFailed;
