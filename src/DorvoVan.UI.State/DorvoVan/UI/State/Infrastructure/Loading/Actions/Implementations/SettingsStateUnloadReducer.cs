/*
 * Closes the generic unload reducer over SettingsState, so unloading calls SettingsState.Unload.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class SettingsStateUnloadReducer : UnloadStateReducer<SettingsState>
{
}
