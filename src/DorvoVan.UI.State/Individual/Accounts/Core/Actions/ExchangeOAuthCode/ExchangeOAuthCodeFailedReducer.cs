/*
 * Ends a failed OAuth code exchange: the exchange is no longer marked as loading, and
 * OAuthImportFailed becomes true.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.ExchangeOAuthCode;

public class ExchangeOAuthCodeFailedReducer : Reducer<AccountsState, ExchangeOAuthCodeActionFailed>
{
    public override AccountsState Reduce(AccountsState state, ExchangeOAuthCodeActionFailed action)
    {
        return state with { ExchangeOAuthTokenLoadingValue = LoadingValue.Loaded, OAuthImportFailed = true };
    }
}
