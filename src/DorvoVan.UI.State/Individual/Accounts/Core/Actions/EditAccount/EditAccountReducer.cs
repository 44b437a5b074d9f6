/*
 * Applies a confirmed rename: the new name is copied onto the stored account and its loading flag
 * is set back to Loaded in one step. If the id is not in Accounts, the rename is dropped and the
 * state is returned unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.EditAccount;

public class EditAccountReducer : Reducer<AccountsState, EditAccountAction>
{
    public override AccountsState Reduce(AccountsState state, EditAccountAction action)
    {
        if (!state.Accounts.TryGetValue(action.Id, out var account))
        {
            return state;
        }

        var modifiedAccount = account with
                              {
                                  Name         = action.Name,
                                  LoadingValue = LoadingValue.Loaded
                              };

        var accounts = state.Accounts.SetItem(action.Id, modifiedAccount);

        return state with
               {
                   Accounts                           = accounts
               };
    }
}
