/*
 * After a failed merge, sets the merge loading value back to Loaded and leaves the current
 * selection unchanged, so the same transactions stay selected.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.MergeTransactions;

public class MergeTransactionsFailedReducer : Reducer<ClassifyState, MergeTransactionsActionRequestFailed>
{
    public override ClassifyState Reduce(ClassifyState state, MergeTransactionsActionRequestFailed action)
    {
        return state with
        {
            MergeTransactionsLoadingValue = LoadingValue.Loaded
        };
    }
}
