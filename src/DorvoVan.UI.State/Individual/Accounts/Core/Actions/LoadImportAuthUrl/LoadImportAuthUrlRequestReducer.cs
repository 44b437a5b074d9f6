/*
 * Marks an account's import URL as Loading before the effect fetches it.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadImportAuthUrl;

/// <summary>
/// Returns the state unchanged when AccountId is null or not a known account.
/// </summary>
public class LoadImportAuthUrlRequestReducer : Reducer<AccountsState, LoadImportAuthUrlRequestAction>
{
    public override AccountsState Reduce(AccountsState state, LoadImportAuthUrlRequestAction action)
    {
        if (!action.AccountId.HasValue || !state.Accounts.TryGetValue(action.AccountId.Value, out var account))
            return state;

        // Any earlier Url is kept while Loading, so a URL already shown stays available until the
        // new one replaces it.
        var newAccount = account with
        {
            OAuthImportAuthUrl = new ImportAuthUrl
            {
                LoadingValue = LoadingValue.Loading,
                Url = account.OAuthImportAuthUrl?.Url
            }
        };

        return state with
        {
            Accounts = state.Accounts.SetItem(action.AccountId.Value, newAccount)
        };
    }
}
