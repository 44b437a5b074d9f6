/*
 * Ends a successful OAuth code exchange: the loading flag returns to Loaded, and OAuthImportFailed
 * is reset to false, clearing any earlier failure.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.ExchangeOAuthCode;

public class ExchangeOAuthCodeReducer : Reducer<AccountsState, ExchangeOAuthCodeAction>
{
    public override AccountsState Reduce(AccountsState state, ExchangeOAuthCodeAction action)
    {
        return state with { ExchangeOAuthTokenLoadingValue = LoadingValue.Loaded, OAuthImportFailed = false };
    }
}
