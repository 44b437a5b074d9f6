/*
 * Flags row-number loading as in progress when a request is dispatched, leaving stored row numbers
 * untouched; the success and failure reducers set the flag back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;

public class LoadTransactionRowNumberRequestReducer : Reducer<TransactionMetadataState, LoadTransactionRowNumberActionRequest>
{
    public override TransactionMetadataState Reduce(TransactionMetadataState state, LoadTransactionRowNumberActionRequest action) =>
        state with { TransactionRowNumberLoadingValue = LoadingValue.Loading };
}
