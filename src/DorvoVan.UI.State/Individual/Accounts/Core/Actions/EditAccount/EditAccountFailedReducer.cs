/*
 * Clears the loading flag on an account whose rename failed and leaves its name unchanged. If the
 * id is not in Accounts, the state is returned as it was.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.EditAccount;

public class EditAccountFailedReducer : Reducer<AccountsState, EditAccountFailedAction>
{
    public override AccountsState Reduce(AccountsState state, EditAccountFailedAction action)
    {
        if (!state.Accounts.TryGetValue(action.Id, out var account))
        {
            return state;
        }
        // Loaded rather than an error value is set, so the account is shown again with its
        // previous name.
        var modifiedAccount = account with
                              {
                                  LoadingValue = LoadingValue.Loaded,
                              };

        return state with
               {
                   Accounts                           = state.Accounts.SetItem(action.Id, modifiedAccount)
               };
    }
}
