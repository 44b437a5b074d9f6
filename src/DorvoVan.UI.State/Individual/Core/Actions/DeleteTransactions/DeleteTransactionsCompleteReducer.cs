/*
 * Handles the delete-complete action by moving its operation id from the pending delete operations
 * to the completed ones.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;

public class DeleteTransactionsCompleteReducer
  : Reducer<Store.IndividualState, DeleteTransactionsCompleteAction>
{
  public override IndividualState Reduce(
    IndividualState state,
    DeleteTransactionsCompleteAction action)
  {
    // Both collection changes go into one new state, so no state is published with only one of
    // them applied.
    return state with
    {
      DeleteOperations = state.DeleteOperations.Remove(action.OperationId),
      CompletedDeleteOperations = state
        .CompletedDeleteOperations
        .Add(action.OperationId)
    };
  }
}
