/*
 * Sets user settings back to Loaded when the failure action arrives, so a failed request does not
 * leave the settings stuck in the Loading state.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.UpdateUserEmail;

public class UpdateUserEmailRequestFailedReducer : Reducer<UserState, UpdateUserEmailRequestFailed>
{
    public override UserState Reduce(UserState state, UpdateUserEmailRequestFailed action)
    {
        return state with { UserSettingsLoadingValue = LoadingValue.Loaded };
    }
}
