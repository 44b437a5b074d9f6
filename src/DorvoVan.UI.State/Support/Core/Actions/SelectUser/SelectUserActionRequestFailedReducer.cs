/*
 * Ends loading after a failed user lookup and raises the email error flag. SelectedUser is set to
 * null, so a user from an earlier lookup is not kept.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;

public class SelectUserActionRequestFailedReducer : Reducer<SupportState, SelectUserActionRequestFailed>
{
    #region Methods

    public override SupportState Reduce(SupportState state, SelectUserActionRequestFailed action) =>
        state with 
        { 
            LoadingValue = LoadingValue.Loaded, 
            SelectedUser = null, 
            SelectUserFromEmailError = true 
        };

    #endregion
}
