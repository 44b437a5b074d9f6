/*
 * Three reducers update AccountsState for the deletion messages. The request reducer marks the
 * account Loading, and the failure reducer sets it back to Loaded. The started-action reducer
 * records the server's operation in AccountDeletionOperations, keyed by operation id, even when
 * the account is absent from state.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using System.Collections.Generic;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccount;

public class DeleteAccountRequestReducer : Reducer<AccountsState, DeleteAccountActionRequest>
{
    public override AccountsState Reduce(AccountsState state, DeleteAccountActionRequest action)
    {
        if (!state.Accounts.TryGetValue(action.Id, out var account))
            return state;

        if (account is null)
            return state;

        var updated = account with { LoadingValue = LoadingValue.Loading };
        return state with
        {
            Accounts = state.Accounts.SetItem(action.Id, updated)
        };
    }
}

public class DeleteAccountReducer : Reducer<AccountsState, DeleteAccountAction>
{
    public override AccountsState Reduce(AccountsState state, DeleteAccountAction action)
    {
        // Looks for an existing deletion operation for this account. FirstOrDefault on a
        // dictionary yields a default KeyValuePair rather than null, so the nullable wrapper is
        // what tells "none found" apart.
        var hasInMemoryHandle = state.AccountDeletionOperations.Any(x => x.Value.AccountId == action.Id);
        KeyValuePair<Guid, AccountDeletionOperation>? operation = hasInMemoryHandle ? state.AccountDeletionOperations.FirstOrDefault(x => x.Value.AccountId == action.Id) : null;

        // An account missing from state still has its operation recorded, with true as the first
        // constructor argument.
        if (!state.Accounts.TryGetValue(action.Id, out var baseAccount))
        {
            return state with
            {
                AccountDeletionOperations = state.AccountDeletionOperations.SetItem(
                    action.OperationId, 
                    new AccountDeletionOperation(
                        true, 
                        action.Id))
            };
        }

        // Example: if operation op1 already targets account A and op2 then arrives for A, A is set
        // to Loaded and op2 is added beside op1. With no earlier operation, A keeps its current
        // LoadingValue.
        var account = null == operation
            ? baseAccount
            : baseAccount with { LoadingValue = LoadingValue.Loaded};

        return state with
        {
            Accounts = state.Accounts.SetItem(action.Id, account),
            AccountDeletionOperations = state.AccountDeletionOperations.SetItem(
                action.OperationId,
                new AccountDeletionOperation(false, action.Id)),
        };
    }
}

public class DeleteAccountRequestFailedReducer : Reducer<AccountsState, DeleteAccountRequestFailedAction>
{
    public override AccountsState Reduce(AccountsState state, DeleteAccountRequestFailedAction action)
    {
        if (!state.Accounts.TryGetValue(action.Id, out var account))
            return state;

        if (account is null)
            return state;

        account = account with { LoadingValue = LoadingValue.Loaded };
        return state with
        {
            Accounts = state.Accounts.SetItem(action.Id, account)
        };
    }
}
