/*
 * Sets user settings to Loading as soon as the email-change request is dispatched, because Fluxor
 * runs reducers before the effect calls the service.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.UpdateUserEmail;

public class UpdateUserEmailRequestReducer : Reducer<UserState, UpdateUserEmailActionRequest>
{
    public override UserState Reduce(UserState state, UpdateUserEmailActionRequest action)
    {
        return state with { UserSettingsLoadingValue = LoadingValue.Loading };
    }
}
