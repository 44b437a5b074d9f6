/*
 * Marks the parent account Loading as soon as a sub-account deletion is requested;
 * DeleteSubAccountsReducer sets it back to Loaded.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteSubAccounts;

public class DeleteSubAccountsRequestReducer : Reducer<AccountsState, DeleteSubAccountsActionRequest>
{
    public override AccountsState Reduce(AccountsState state, DeleteSubAccountsActionRequest action)
    {
        var parent = state.Accounts.GetValueOrDefault(action.ParentAccountId);
        // An unknown parent leaves the state unchanged here; the effect still runs, and
        // DeleteSubAccountsReducer also returns the state unchanged for that parent.
        if (parent is null) return state;

        parent = parent with { LoadingValue = LoadingValue.Loading };

        return state with
        {
            Accounts = state.Accounts.SetItem(parent.Id, parent)
        };
    }
}
