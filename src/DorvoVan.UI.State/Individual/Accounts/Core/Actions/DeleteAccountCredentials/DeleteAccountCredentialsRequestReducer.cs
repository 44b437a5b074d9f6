/*
 * Marks an account's credentials as being deleted when the delete request is dispatched, by
 * setting Loading and Deleting. The success and failure reducers later reset both flags.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountCredentials;

public class DeleteAccountCredentialsRequestReducer : Reducer<AccountsState, DeleteAccountCredentialsActionRequest>
{
    public override AccountsState Reduce(AccountsState state, DeleteAccountCredentialsActionRequest action)
    {
        var accountId = action.AccountId;

        // An entry is created when none exists, so the follow-up reducers have one to update. An
        // existing entry keeps its Value until the success reducer clears it.
        var credentials = !state.CredentialsByAccount.ContainsKey(accountId)
            ? new Resource<Features.Global.Platforms.Models.AccountCredentials>
            {
                LoadingValue = LoadingValue.Loading,
                Deleting = true
            }
            : state.CredentialsByAccount[accountId] with
            {
                LoadingValue = LoadingValue.Loading,
                Deleting = true
            };

        var credentialsByAccounts = state.CredentialsByAccount.SetItem(accountId, credentials);

        return state with
        {
            CredentialsByAccount = credentialsByAccounts
        };
    }
}
