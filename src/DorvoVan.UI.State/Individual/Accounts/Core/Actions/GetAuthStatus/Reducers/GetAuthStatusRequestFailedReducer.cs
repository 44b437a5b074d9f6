/*
 * Ends the auth status loading state after a failed lookup. Per-account results are left as they
 * were, so an account keeps the status from its last successful lookup.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus.Reducers;

public class GetAuthStatusRequestFailedReducer : Reducer<AccountsState, GetAuthStatusRequestFailed>
{
    public override AccountsState Reduce(AccountsState state, GetAuthStatusRequestFailed action)
    {
        return state with
        {
            AuthStatusRequestLoadingValue = LoadingValue.Loaded
        };
    }
}
