/*
 * Resets the whole import state to ImportState.Empty when a completed transaction deletion reports
 * DeleteAll; any other deletion result leaves the import state untouched.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteAllTransactions;

public class DeleteAllTransactionsReducer : Reducer<ImportState, DeleteTransactionsCompleteAction>
{
    public override ImportState Reduce(ImportState state, DeleteTransactionsCompleteAction action)
    {
        if (action.DeleteAll)
        {
            return ImportState.Empty;
        }

        return state;
    }
}
