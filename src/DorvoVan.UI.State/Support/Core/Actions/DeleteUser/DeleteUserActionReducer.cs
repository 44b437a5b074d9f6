/*
 * Handles DeleteUserAction by returning a copy of SupportState with no selected user and the
 * email-lookup error flag cleared. It also sets LoadingValue back to Loaded.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.DeleteUser;

public class DeleteUserActionReducer : Reducer<SupportState, DeleteUserAction>
{
    public override SupportState Reduce(SupportState state, DeleteUserAction action)
    {
        return state with { SelectedUser = null, SelectUserFromEmailError = false, LoadingValue = Infrastructure.Loading.Models.LoadingValue.Loaded };
    }
}
