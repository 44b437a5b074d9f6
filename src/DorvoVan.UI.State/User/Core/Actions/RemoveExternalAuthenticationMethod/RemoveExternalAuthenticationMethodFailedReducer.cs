/*
 * Reducer for a failed unlink: it only sets UserSettingsLoadingValue back to Loaded, so the method
 * list stays exactly as it was before the request.
 */
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.RemoveExternalAuthenticationMethod;

public class RemoveExternalAuthenticationMethodFailedReducer
    : Reducer<UserState, RemoveExternalAuthenticationMethodFailedAction>
{
    public override UserState Reduce(UserState state, RemoveExternalAuthenticationMethodFailedAction action) =>
        state with
        {
            UserSettingsLoadingValue = LoadingValue.Loaded,
        };
}
