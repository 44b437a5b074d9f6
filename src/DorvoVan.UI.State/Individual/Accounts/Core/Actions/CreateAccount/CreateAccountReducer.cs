/*
 * Replaces the Loading placeholder account with the server-confirmed account once creation
 * succeeds.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateAccount;

public class CreateAccountReducer : Reducer<AccountsState, CreateAccountAction>
{
    public override AccountsState Reduce(AccountsState state, CreateAccountAction action)
    {
        // The entry is marked Loaded and keyed by the server Id. The placeholder from the request
        // reducer stays keyed by the client Id until it is removed below.
        var account = new Account
        {
            Id = action.Id,
            PlatformId = action.PlatformId,
            Name = action.Name,
            Created = action.Created,
            LoadingValue = LoadingValue.Loaded
        };
        
        // Remove the request Account and replace with real one
        var accounts = state.Accounts
            .Add(action.Id, account)
            .Remove(action.ClientId);

        return state with { Accounts = accounts };
    }
}
