/*
 * Applies a completed credential deletion. The account's credentials entry is cleared and marked
 * Loaded with Deleting off, and its authorization status is set to not authorized.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.DeleteAccountCredentials;

public class DeleteAccountCredentialsReducer : Reducer<AccountsState, DeleteAccountCredentialsAction>
{
    public override AccountsState Reduce(AccountsState state, DeleteAccountCredentialsAction action)
    {
        var accountId = action.AccountId;

        // A missing entry is created rather than updated, so afterwards the dictionary holds a
        // cleared resource for the account.
        var credentials = !state.CredentialsByAccount.ContainsKey(accountId)
            ? new Resource<Features.Global.Platforms.Models.AccountCredentials>
            {
                LoadingValue = LoadingValue.Loaded,
                Deleting = false,
                Value = null
            }
            : state.CredentialsByAccount[accountId] with
            {
                LoadingValue = LoadingValue.Loaded,
                Deleting = false,
                Value = null
            };

        var credentialsByAccounts = state.CredentialsByAccount.SetItem(accountId, credentials);

        // The indexer reads the existing entry, so an authorization status for the account must
        // already be present.
        var authorized = state.AuthorizedStatusByAccount[accountId] with { Authorized = false };
        var authorizedByAccess = state.AuthorizedStatusByAccount.SetItem(accountId, authorized);

        return state with
        {
            AuthorizedStatusByAccount = authorizedByAccess,
            CredentialsByAccount = credentialsByAccounts
        };
    }
}
