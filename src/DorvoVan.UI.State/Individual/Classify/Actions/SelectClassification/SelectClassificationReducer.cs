/*
 * Records a classification choice as unstaged for one transaction. SetItem replaces any existing
 * entry for that id, so choosing twice for transaction 42 keeps only the second choice.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SelectClassification;

public class SelectClassificationReducer : Reducer<ClassifyState, SelectClassificationAction>
{
    public override ClassifyState Reduce(ClassifyState state, SelectClassificationAction action) =>
        state with
        {
            UnstagedClassificationsByTransactionId = state.UnstagedClassificationsByTransactionId.SetItem(
                action.TransactionId,
                action.Classification)
        };
}
