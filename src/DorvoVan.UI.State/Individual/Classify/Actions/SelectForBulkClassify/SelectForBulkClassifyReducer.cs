using DorvoVan.UI.State.Features.Individual.Classify.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SelectForBulkClassify;

public class SelectForBulkClassifyReducer : Reducer<ClassifyState, SelectForBulkClassifyAction>
{
    public override ClassifyState Reduce(ClassifyState state, SelectForBulkClassifyAction action)
    {
        // When select-all is on, clicks record exceptions; otherwise they build an explicit
        // selection.
        var excludedTransactionIds = state.ExcludedTransactionIds;
        var selectedTransactionIds = state.SelectedTransactionIds;
        if (state.SelectAllToggled)
        {
            // Clicking an id twice under select-all removes it from the exclusions again, so
            // toggling is symmetric.
            excludedTransactionIds = state.ExcludedTransactionIds.Contains(action.TransactionId)
                ? state.ExcludedTransactionIds.Remove(action.TransactionId)
                : state.ExcludedTransactionIds.Add(action.TransactionId);
        }
        else
        {
            selectedTransactionIds = state.SelectedTransactionIds.Contains(action.TransactionId)
                ? state.SelectedTransactionIds.Remove(action.TransactionId)
                : state.SelectedTransactionIds.Add(action.TransactionId);
        }

        // Only one of the two sets changes per click; the other is carried over unchanged.
        var newState = state with { SelectedTransactionIds = selectedTransactionIds, ExcludedTransactionIds = excludedTransactionIds  };

        //Unless the SelectAll checkbox is toggled, the actionBarId should only change on the first selection of a classification transaction
        //so that it doesn't lose the possible bar actions which are awaiting a response on the popovers.
        newState.BulkTransactionActionsActionBarId = state.SelectAllToggled != true && selectedTransactionIds.Any()
            ? state.BulkTransactionActionsActionBarId ?? Guid.NewGuid()
            : state.BulkTransactionActionsActionBarId;
        
        // The bar id is kept once set, even when the selection empties, until a successful save
        // clears it.
        return newState;
    }
}
