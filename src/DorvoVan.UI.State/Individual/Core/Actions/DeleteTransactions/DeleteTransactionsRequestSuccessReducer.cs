/*
 * Ends the request's loading state and starts tracking the returned operation with its target ids.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;

public class DeleteTransactionsRequestSuccessReducer : Reducer<IndividualState, DeleteTransactionsRequestSuccessAction>
{
    /// <summary>
    /// If the operation already appears as completed, tracking it would leave a stale entry, so
    /// DeleteOperations stays unchanged; otherwise SetItem adds or replaces it, with null ids for
    /// delete-all or filter deletes.
    /// </summary>
    public override IndividualState Reduce(IndividualState state, DeleteTransactionsRequestSuccessAction action) =>
        state with
        {
            DeleteOperationRequestInProgress = LoadingValue.Unloaded,
            DeleteOperations = state.CompletedDeleteOperations.Contains(action.OperationId) ? state.DeleteOperations : state.DeleteOperations.SetItem(action.OperationId, action.TransactionsIds),
        };
}
