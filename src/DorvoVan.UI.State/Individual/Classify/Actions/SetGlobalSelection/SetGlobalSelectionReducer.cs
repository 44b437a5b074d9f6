/*
 * Handles the select-all toggle by replacing ClassifyState: both explicit id lists are emptied,
 * the flag is copied, and an action bar id is issued when turning on and cleared when turning off.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SetGlobalSelection;

public class SetGlobalSelectionReducer : Fluxor.Reducer<ClassifyState, SetGlobalSelectionAction>
{
    public override ClassifyState Reduce(ClassifyState state, SetGlobalSelectionAction action)
    {
        // Each toggle-on creates a new Guid, so even repeating the action while already on yields
        // a different bar id.
        return state with
        {
            SelectedTransactionIds = [],
            ExcludedTransactionIds = [],
            SelectAllToggled = action.GloballySelected,
            BulkTransactionActionsActionBarId = action.GloballySelected ? Guid.NewGuid() : null,
        };
    }
}
