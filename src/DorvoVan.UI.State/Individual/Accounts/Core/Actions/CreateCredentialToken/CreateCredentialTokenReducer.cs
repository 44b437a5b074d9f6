/*
 * On a successful credential save, marks the account's credential resource Loaded with Saving
 * cleared and keeps the tokens stored by the request reducer. This is the same state change as the
 * failed reducer, so the CredentialsByAccount entry ends up identical either way.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;

public class CreateCredentialTokenReducer : Reducer<AccountsState, CreateCredentialTokenAction>
{
    public override AccountsState Reduce(AccountsState state, CreateCredentialTokenAction action)
    {
        var accountId = action.AccountId;
        
        // If no entry exists, a new Loaded resource without a Value is stored.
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
