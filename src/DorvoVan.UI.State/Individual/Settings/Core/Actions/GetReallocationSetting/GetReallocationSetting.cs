/*
 * Immutable Fluxor action record carrying a selected option number and a qualified flag.
 */
using Fluxor;


namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.GetReallocationSetting;

public record GetReallocationSetting(int SelectedOption, bool IsQualified);
