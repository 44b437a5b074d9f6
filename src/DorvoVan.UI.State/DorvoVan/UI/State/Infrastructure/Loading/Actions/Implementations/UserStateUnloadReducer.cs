/*
 * Binds the unload reducer to UserState; Reduce comes from the base and calls Unload.
 */
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class UserStateUnloadReducer : UnloadStateReducer<UserState>
{
}
