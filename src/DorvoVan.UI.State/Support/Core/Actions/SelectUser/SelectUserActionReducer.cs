/*
 * Stores the found user and ends loading; it also clears the email error flag, so an earlier
 * failed lookup is no longer flagged.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;

public class SelectUserActionReducer : Reducer<SupportState, SelectUserAction>
{
    #region Methods

    public override SupportState Reduce(SupportState state, SelectUserAction action) =>
        state with
        {
            LoadingValue = LoadingValue.Loaded,
            SelectedUser = action.SelectedUser,
            SelectUserFromEmailError = false
        };

    #endregion
}
