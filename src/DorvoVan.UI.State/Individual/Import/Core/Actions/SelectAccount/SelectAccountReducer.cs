/*
 * Stores the selected account id in ImportState, including null when the selection is cleared.
 */
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;

public class SelectAccountReducer : Reducer<ImportState, SelectAccountAction>
{
    public override ImportState Reduce(ImportState state, SelectAccountAction action)
    {
        return state with { SelectedAccountId = action.Id };
    }
}
