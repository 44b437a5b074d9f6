/*
 * Resets the pending state after a failed credential deletion: the entry returns to Loaded with
 * Deleting off, and any stored Value is kept.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountCredentials;

public class DeleteAccountCredentialsRequestFailedReducer : Reducer<AccountsState, DeleteAccountCredentialsRequestFailed>
{
    public override AccountsState Reduce(AccountsState state, DeleteAccountCredentialsRequestFailed action)
    {
        var accountId = action.AccountId;

        // Unlike the success reducer, this one never assigns Value, so an existing credential
        // survives the failure. A missing entry is created with Value left unset.
        var credentials = !state.CredentialsByAccount.ContainsKey(accountId)
            ? new Resource<Features.Global.Platforms.Models.AccountCredentials>
            {
                LoadingValue = LoadingValue.Loaded,
                Deleting = false
            }
            : state.CredentialsByAccount[accountId] with
            {
                LoadingValue = LoadingValue.Loaded,
                Deleting = false,
            };

        var credentialsByAccounts = state.CredentialsByAccount.SetItem(accountId, credentials);
       
        return state with
        {
            CredentialsByAccount = credentialsByAccounts
        };
    }
}
