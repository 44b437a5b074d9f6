/*
 * Reducer that wraps the action's claims in a new ClaimList on UserState and marks loading as
 * Loaded, ending the cycle that LoadUserRequestReducer started.
 */
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadUser;

public class LoadUserReducer : Reducer<UserState, LoadUserAction>
{
    public override UserState Reduce(UserState state, LoadUserAction action) =>
        state with
        {
            ClaimList = new ClaimList { Claims = action.Claims },
            LoadingValue = LoadingValue.Loaded,
        };
}
