/*
 * Stores a fetched import URL on its account and marks it Loaded. This completes the Loading step
 * set by LoadImportAuthUrlRequestReducer.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadImportAuthUrl;

public class LoadImportAuthUrlReducer : Reducer<AccountsState, LoadImportAuthUrlAction>
{
    public override AccountsState Reduce(AccountsState state, LoadImportAuthUrlAction action)
    {
        // An account that is not in the state is ignored, so a URL that arrives after its account
        // was removed changes nothing.
        if (!action.AccountId.HasValue || !state.Accounts.TryGetValue(action.AccountId.Value, out var account))
            return state;

        var newAccount = account with
        {
            OAuthImportAuthUrl = new ImportAuthUrl
            {
                LoadingValue = LoadingValue.Loaded,
                Url = action.Url
            }
        };

        // SetItem returns a new dictionary, so the old state's Accounts stays unchanged.
        return state with
        {
            Accounts = state.Accounts.SetItem(action.AccountId.Value, newAccount)
        };
    }
}
