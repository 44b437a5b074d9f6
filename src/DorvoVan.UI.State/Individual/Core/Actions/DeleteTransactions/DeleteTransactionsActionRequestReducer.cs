/*
 * Marks a delete request as started, recording whether it targets all transactions, so the UI can
 * show progress until a success or failure reducer clears it.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;

public class DeleteTransactionsActionRequestReducer : Reducer<IndividualState, DeleteTransactionsRequestAction>
{
    public override IndividualState Reduce(IndividualState state, DeleteTransactionsRequestAction action) =>
        state with
        {
            DeleteOperationRequestInProgress = LoadingValue.Loading,
            DeleteAllTransactionOperationInProgress = action.DeleteAll,
        };
}
