/*
 * Stores the loaded row number under its transaction id, replacing any earlier value, and marks
 * row-number loading as finished; for example, id 42 with row 7 sets entry 42 to 7.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;

public class LoadTransactionRowNumberReducer : Reducer<TransactionMetadataState, LoadTransactionRowNumberAction>
{
    public override TransactionMetadataState Reduce(TransactionMetadataState state, LoadTransactionRowNumberAction action) =>
        state with
        {
            TransactionRowNumberLoadingValue = LoadingValue.Loaded,
            TransactionRowNumbers = state.TransactionRowNumbers.SetItem(action.TransactionId, action.TransactionRowNumber)
        };
}
