/*
 * When a merge request is dispatched, marks the merge as Loading in ClassifyState; the success or
 * failure reducer later sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.MergeTransactions;

public class MergeTransactionsRequestReducer : Reducer<ClassifyState, MergeTransactionsActionRequest>
{
    public override ClassifyState Reduce(ClassifyState state, MergeTransactionsActionRequest action)
    {
        return state with
        {
            MergeTransactionsLoadingValue = LoadingValue.Loading
        };
    }
}
