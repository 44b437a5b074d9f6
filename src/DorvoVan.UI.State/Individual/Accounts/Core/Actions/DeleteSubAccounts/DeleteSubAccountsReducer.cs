/*
 * Applies completed sub-account deletions. The parent is marked Loaded, the deleted IDs are
 * removed from its ChildAccountIds, and the deleted accounts are dropped from Accounts.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteSubAccounts;

public class DeleteSubAccountsReducer : Reducer<AccountsState, DeleteSubAccountsAction>
{
    /// <summary>
    /// For children [A, B, C] and AccountIdsToDelete [A], the parent keeps [B, C] and A is removed
    /// from Accounts. An empty list only resets the parent to Loaded.
    /// </summary>
    public override AccountsState Reduce(AccountsState state, DeleteSubAccountsAction action)
    {
        // no-op if parent not found
        var parent = state.Accounts.GetValueOrDefault(action.ParentAccountId);
        if (parent is null) return state;

        // 1a) mark parent as Loaded
        parent = parent with { LoadingValue = LoadingValue.Loaded };

        // 1b) remove deleted children IDs
        parent = parent with
        {
            ChildAccountIds = parent.ChildAccountIds
                .Where(accId => !action.AccountIdsToDelete.Contains(accId))
                .ToImmutableList()
        };

        // 1c) update state: set parent, remove children
        return state with
        {
            Accounts = state.Accounts
                .SetItem(parent.Id, parent)
                .RemoveRange(action.AccountIdsToDelete)
        };
    }
}
