/*
 * Reducer that only flips UserState.LoadingValue to Loading, leaving claims untouched until
 * LoadUserReducer writes them and sets Loaded.
 */
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadUser;

public class LoadUserRequestReducer : Reducer<UserState, LoadUserRequestAction>
{
    public override UserState Reduce(UserState state, LoadUserRequestAction requestAction) =>
        state with { LoadingValue = LoadingValue.Loading };
}
