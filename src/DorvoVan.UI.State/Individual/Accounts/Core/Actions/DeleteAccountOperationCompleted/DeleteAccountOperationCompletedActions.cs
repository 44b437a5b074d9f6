/*
 * Reducers that close out an account deletion operation in AccountsState, looked up by its
 * operation ID. Both reducers store an AccountDeletionOperation with true as its first argument
 * under that ID, and keep the operation's account ID when one is recorded. On failure they also
 * set that account's LoadingValue back to Loaded, as long as the account is still in Accounts.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountOperationCompleted;

public record DeleteAccountOperationSuccessAction
{
    public required Guid OperationId { get; init; }
}

public record DeleteAccountOperationFailedAction
{
    public required Guid OperationId { get; init; }
}

public class DeleteAccountOperationSuccessReducer : Reducer<AccountsState, DeleteAccountOperationSuccessAction>
{
    public override AccountsState Reduce(AccountsState state, DeleteAccountOperationSuccessAction action)
    {
        // in case of success, account has been deleted already by previous action (DeleteAccountsAction) we only need to clean up account deletion operation status.
        state.AccountDeletionOperations.TryGetValue(action.OperationId, out var op);
        // An unknown operation ID still gets an entry, built without an account ID.
        return state with
        {
            AccountDeletionOperations = op is null
                    ? state.AccountDeletionOperations.SetItem(action.OperationId, new AccountDeletionOperation(true))
                    : state.AccountDeletionOperations.SetItem(action.OperationId,
                        new AccountDeletionOperation(true, op.AccountId))
        };
    }
}

public class DeleteAccountOperationFailedReducer : Reducer<AccountsState, DeleteAccountOperationFailedAction>
{
    public override AccountsState Reduce(AccountsState state, DeleteAccountOperationFailedAction action)
    {
        state.AccountDeletionOperations.TryGetValue(action.OperationId, out var op);
        // Without an account ID there is no account to restore, so only the operation entry is
        // written.
        if (op is null || op.AccountId is null)
        {
            return state with
            {
                AccountDeletionOperations =
                    state.AccountDeletionOperations.SetItem(action.OperationId, new AccountDeletionOperation(true))
            };
        }

        // in case of failure, cleanup account deletion operation and revert the LoadingValue of the account under deletion to Loaded
        if (!state.Accounts.TryGetValue(op.AccountId.Value, out var removedAccount) || removedAccount is null)
        {
            // The account may already be gone from Accounts; in that case only the operation entry
            // is written.
            return state with
            {
                AccountDeletionOperations =
                    state.AccountDeletionOperations.SetItem(action.OperationId, new AccountDeletionOperation(true))
            };
        }

        // For example, for operation O with account A still present: A becomes Loaded, and O keeps
        // A as its account ID.
        removedAccount = removedAccount with { LoadingValue = LoadingValue.Loaded };
        return state with
        {
            Accounts = state.Accounts.SetItem(removedAccount.Id, removedAccount),
            AccountDeletionOperations = state.AccountDeletionOperations.SetItem(action.OperationId,
                new AccountDeletionOperation(true,
                    op.AccountId))
        };
    }
}
