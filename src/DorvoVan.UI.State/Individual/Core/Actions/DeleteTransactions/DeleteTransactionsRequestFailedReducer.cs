/*
 * Undoes the in-progress state after a delete fails, removing any tracked operation and marking
 * its id as finished.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;

public class DeleteTransactionsRequestFailedReducer : Reducer<IndividualState, DeleteTransactionsRequestFailedAction>
{
    public override IndividualState Reduce(IndividualState state, DeleteTransactionsRequestFailedAction action)
    {
        // An id is removed only if tracked, and is added to the completed set so a late success is
        // ignored. The delete-all flag is cleared only when DeleteAll is true; null or false keeps
        // it.
        var newState = state with
        {
            DeleteOperationRequestInProgress = LoadingValue.Unloaded,
            DeleteOperations = action.OperationId is not null && state.DeleteOperations.Keys.Contains(action.OperationId.Value) 
                ? state.DeleteOperations.Remove(action.OperationId.Value)
                : state.DeleteOperations,
            DeleteAllTransactionOperationInProgress = action.DeleteAll is null || action.DeleteAll.Value == false ? state.DeleteAllTransactionOperationInProgress : false,
            CompletedDeleteOperations = action.OperationId is null ? state.CompletedDeleteOperations : state.CompletedDeleteOperations.Add(action.OperationId.Value),
        };
        
        return newState;
    }
}
