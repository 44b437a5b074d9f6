/*
 * On a failed credential save, clears the account's Saving flag and marks its credential resource
 * Loaded. If no resource exists, an empty one is created. Any Value already stored, including
 * tokens set by the request reducer, is kept.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;

public class CreateCredentialTokenFailedReducer : Reducer<AccountsState, CreateCredentialTokenRequestFailed>
{
    public override AccountsState Reduce(AccountsState state, CreateCredentialTokenRequestFailed action)
    {
        var accountId = action.AccountId;
        
        var account = state.CredentialsByAccount.TryGetValue(accountId, out var currentAccount) 
            ? currentAccount with
            {
                LoadingValue = LoadingValue.Loaded,
                Saving = false
            } : new Resource<Features.Global.Platforms.Models.AccountCredentials>
            {
                LoadingValue = LoadingValue.Loaded,
                Saving = false
            };

        return state with
        {
            CredentialsByAccount = state.CredentialsByAccount.SetItem(accountId, account)
        };
    }
}
