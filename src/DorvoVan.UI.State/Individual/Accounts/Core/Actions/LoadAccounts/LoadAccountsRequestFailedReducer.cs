/*
 * Handles a failed account load by replacing the accounts with an empty dictionary and marking
 * loading as finished. Credentials and auth status entries are left unchanged.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;

public class LoadAccountsRequestFailedReducer : Reducer<AccountsState, LoadAccountsRequestFailedAction>
{
    public override AccountsState Reduce(AccountsState state, LoadAccountsRequestFailedAction action)
    {
        return state with
        {
            Accounts = ImmutableDictionary<Guid, Account>.Empty,
            LoadingValue = LoadingValue.Loaded
        };
    }
}
