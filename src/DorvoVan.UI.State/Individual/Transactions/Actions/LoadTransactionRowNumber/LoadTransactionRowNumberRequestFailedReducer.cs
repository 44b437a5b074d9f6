/*
 * After a failed request, marks row-number loading as finished and drops any row number stored for
 * that transaction id, so no stale position remains; entries for other ids are kept.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;

public class LoadTransactionRowNumberRequestFailedReducer : Reducer<TransactionMetadataState, LoadTransactionRowNumberRequestFailed>
{
    public override TransactionMetadataState Reduce(TransactionMetadataState state, LoadTransactionRowNumberRequestFailed action) =>
        state with
        {
            TransactionRowNumberLoadingValue = LoadingValue.Loaded,
            TransactionRowNumbers = state.TransactionRowNumbers.ContainsKey(action.TransactionId)
                ? state.TransactionRowNumbers.Remove(action.TransactionId)
                : state.TransactionRowNumbers
        };
}
