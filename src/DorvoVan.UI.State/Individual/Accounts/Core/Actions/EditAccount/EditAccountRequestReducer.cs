/*
 * Marks an account as Loading as soon as a rename is requested, before the effect calls the
 * server. EditAccountReducer or EditAccountFailedReducer later sets it back to Loaded, and an
 * unknown id leaves the state as it was.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.EditAccount;

public class EditAccountRequestReducer : Reducer<AccountsState, EditAccountActionRequest>
{
    public override AccountsState Reduce(AccountsState state, EditAccountActionRequest action)
    {
        if (!state.Accounts.TryGetValue(action.Id, out var account))
        {
            return state;
        }
        var modifiedAccount = account with
                              {
                                  LoadingValue = LoadingValue.Loading,
                              };

        return state with
               {
                   Accounts = state.Accounts.SetItem(action.Id, modifiedAccount),
               };
    }
}
