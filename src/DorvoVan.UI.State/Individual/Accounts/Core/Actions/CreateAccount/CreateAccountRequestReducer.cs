/*
 * Inserts an optimistic placeholder account marked Loading, keyed by the request's
 * client-generated Id. CreateAccountReducer later removes it by that same Id.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateAccount;

public class CreateAccountRequestReducer : Reducer<AccountsState, CreateAccountActionRequest>
{
    public override AccountsState Reduce(AccountsState state, CreateAccountActionRequest action)
    {
        // Name and Created stay unset because only the server response supplies them.
        var account = new Account
        {
            Id = action.Id,
            PlatformId = action.PlatformId,
            LoadingValue = LoadingValue.Loading
        };
        var accounts = state.Accounts.Add(action.Id, account);
        return state with
        {
            Accounts = accounts,
        };
    }
}
