/*
 * Parameterless record that carries no data, so its type alone identifies it.
 */
using Fluxor;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.GetReallocationSetting;

public record GetReallocationSettingRequest();
