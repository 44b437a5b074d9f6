/*
 * Reducers tracking SupportState loading for a user lock or unlock request. The request sets it to
 * Loading, and the failure action that the effect dispatches sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.ChangeUserState;

public class ChangeUserStateActionRequestReducer : Reducer<SupportState, ChangeUserStateActionRequest>
{
    public override SupportState Reduce(SupportState state, ChangeUserStateActionRequest action)
        => state with
        {
            LoadingValue = LoadingValue.Loading
        };
}

public class ChangeUserStateActionRequestFailedReducer : Reducer<SupportState, ChangeUserStateActionRequestFailed>
{
    public override SupportState Reduce(
        SupportState state, ChangeUserStateActionRequestFailed action)
        => state with
        {
            LoadingValue = LoadingValue.Loaded
        };
}
