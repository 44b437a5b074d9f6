/*
 * Unloads OptionsState when UnloadStateAction<OptionsState> is dispatched, using the inherited
 * Reduce.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class OptionsStateUnloadReducer : UnloadStateReducer<OptionsState>
{
}
