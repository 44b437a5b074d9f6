/*
 * Marks that a settings save finished with every changed field stored.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SaveSettings;

public record SaveSettingsAction;
