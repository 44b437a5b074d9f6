/*
 * Starts a user lookup by setting Loading, dropping any previously selected user and clearing the
 * error flag, so results from an earlier search do not linger.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;

public class SelectUserActionRequestReducer : Reducer<SupportState, SelectUserActionRequest>
{
    #region Methods

    public override SupportState Reduce(SupportState state, SelectUserActionRequest action) =>
        state with { LoadingValue = LoadingValue.Loading, SelectedUser = null, SelectUserFromEmailError = false };

    #endregion
}
