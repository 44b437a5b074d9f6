using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.DeselectClassification;

public record DeselectClassificationAction
{
    /// <summary>
    ///     The <see cref="TransactionModel.BlockchainTransaction.Id" /> of transaction that will be deselected.
    /// </summary>
    public long TransactionId { get; init; }
}

/// <summary>
///     Deselect a classification and remove it from <see cref="ClassifyState.UnstagedClassificationsByTransactionId" />
///     collection.
/// </summary>
public class DeselectClassificationReducer : Reducer<ClassifyState, DeselectClassificationAction>
{
    /// <summary>
    /// Removing a transaction id that is not in the dictionary returns it unchanged, so deselecting
    /// twice does nothing.
    /// </summary>
    public override ClassifyState Reduce(ClassifyState state, DeselectClassificationAction action)
    {
        return state with
        {
            UnstagedClassificationsByTransactionId = state.UnstagedClassificationsByTransactionId.Remove(action.TransactionId),
        };
    }
}
