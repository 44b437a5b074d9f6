/*
 * Sets the accounts to loading when a load is requested. When SilentLoad is set, the current
 * loading value is kept unchanged while the effect fetches.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;

public class LoadAccountsRequestReducer : Reducer<AccountsState, LoadAccountsRequestAction>
{
    public override AccountsState Reduce(AccountsState state, LoadAccountsRequestAction action)
    {
        return state with
        {
            LoadingValue = action.SilentLoad ? state.LoadingValue : LoadingValue.Loading
        };
    }
}
