/*
 * Marks user settings as Loaded when the success action arrives, which ends the Loading state that
 * the request reducer set.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.UpdateUserEmail;

public class UpdateUserEmailActionReducer : Reducer<UserState, UpdateUserEmailAction>
{
    public override UserState Reduce(UserState state, UpdateUserEmailAction action)
    {
        return state with { UserSettingsLoadingValue = LoadingValue.Loaded };
    }
}
