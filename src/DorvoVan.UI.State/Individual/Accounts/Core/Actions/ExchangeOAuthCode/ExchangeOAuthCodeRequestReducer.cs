/*
 * Marks the OAuth code exchange as in progress as soon as the request is dispatched.
 * OAuthImportFailed keeps its old value until the success or failure reducer runs.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.ExchangeOAuthCode;

public class ExchangeOAuthCodeRequestReducer : Reducer<AccountsState, ExchangeOAuthCodeRequestAction>
{
    public override AccountsState Reduce(AccountsState state, ExchangeOAuthCodeRequestAction action)
    {
        return state with { ExchangeOAuthTokenLoadingValue = LoadingValue.Loading };
    }
}
