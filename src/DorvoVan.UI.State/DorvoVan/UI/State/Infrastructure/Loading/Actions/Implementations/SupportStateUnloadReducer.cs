/*
 * Handles SupportState's unload action by passing it to SupportState.Unload through the base.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class SupportStateUnloadReducer : UnloadStateReducer<SupportState>
{
}
