/*
 * Sets the auth status request to loading as soon as GetAuthStatusActionRequest is dispatched.
 * AccountsState holds a single loading value, so one flag covers requests for every account.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.GetAuthStatus.Reducers
{
    public class GetAuthStatusRequestReducer : Reducer<AccountsState, GetAuthStatusActionRequest>
    {
        public override AccountsState Reduce(AccountsState state, GetAuthStatusActionRequest action)
        {
            return state with
            {
                AuthStatusRequestLoadingValue = LoadingValue.Loading
            };
        }
    }
}
