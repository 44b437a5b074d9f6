/*
 * Records the outcome of an auth status lookup in the accounts state. It wraps the action's flag
 * and message in an AccountAuthorizationResult and stores it under the account id, replacing any
 * earlier entry for that id. It then marks the shared auth status request as loaded.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus.Reducers;

public class GetAuthStatusReducer : Reducer<AccountsState, GetAuthStatusAction>
{
    public override AccountsState Reduce(AccountsState state, GetAuthStatusAction action)
    {
        var result = new AccountAuthorizationResult
        {
            Authorized = action.Authenticated,
            Message = action.Message
        };

        return state with
        {
            AuthorizedStatusByAccount = state.AuthorizedStatusByAccount.SetItem(action.AccountId, result),
            AuthStatusRequestLoadingValue = LoadingValue.Loaded
        };
    }
}
