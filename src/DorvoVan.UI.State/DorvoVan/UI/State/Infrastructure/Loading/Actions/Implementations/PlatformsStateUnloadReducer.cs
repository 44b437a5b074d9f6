/*
 * Connects PlatformsState to UnloadStateAction so that this action resets it through Unload.
 */
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class PlatformsStateUnloadReducer : UnloadStateReducer<PlatformsState>
{
}
