/*
 * Reducer that marks the settings area as Loading when an unlink request is dispatched; the
 * success or failed reducer later resets it to Loaded.
 */
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.RemoveExternalAuthenticationMethod;

public class RemoveExternalAuthenticationMethodRequestReducer
    : Reducer<UserState, RemoveExternalAuthenticationMethodRequestAction>
{
    public override UserState Reduce(
        UserState state,
        RemoveExternalAuthenticationMethodRequestAction action
    ) => state with { UserSettingsLoadingValue = LoadingValue.Loading };
}
