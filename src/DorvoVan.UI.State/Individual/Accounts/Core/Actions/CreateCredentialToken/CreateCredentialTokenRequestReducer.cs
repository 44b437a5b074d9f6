/*
 * Records a credential save in progress. The account's credential resource takes the submitted
 * tokens as its Value and is marked Loading and Saving, and the resource is created if it is
 * absent. The success and failed reducers later clear Saving and keep this Value.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;

public class CreateCredentialTokenRequestReducer : Reducer<AccountsState, CreateCredentialTokenActionRequest>
{
    public override AccountsState Reduce(AccountsState state, CreateCredentialTokenActionRequest action)
    {
        var accountId = action.AccountId;
        
        // ToImmutableList makes the stored Value an immutable list, whatever collection type the
        // action carries.
        var credentials = new AccountCredentials
        {
            CredentialTokens = action.CredentialTokens.ToImmutableList()
        };

        // The with expression keeps any other properties of an existing resource while it replaces
        // the loading flags and Value.
        var account = state.CredentialsByAccount.TryGetValue(accountId, out var currentAccount) 
            ? currentAccount with
            {
                LoadingValue = LoadingValue.Loading,
                Saving = true,
                Value = credentials
            } : new Resource<AccountCredentials>
            {
                LoadingValue = LoadingValue.Loading,
                Saving = true,
                Value = credentials
            };

        return state with
        {
            CredentialsByAccount = state.CredentialsByAccount.SetItem(accountId, account)
        };
    }
}
