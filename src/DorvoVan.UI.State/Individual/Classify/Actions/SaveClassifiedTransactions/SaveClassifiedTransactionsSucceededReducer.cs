/*
 * Finishes a successful save by setting the loading status to Loaded and emptying the whole
 * unstaged-classification dictionary, including entries for transactions other than the one the
 * effect sent.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveClassifiedTransactions;

public class SaveClassifiedTransactionsSucceededReducer : Reducer<ClassifyState, SaveClassifiedTransactionsSucceeded>
{
    public override ClassifyState Reduce(ClassifyState state, SaveClassifiedTransactionsSucceeded action)
    {
        return state with
               {
                   SaveClassificationRequestLoadingValue = LoadingValue.Loaded,
                   UnstagedClassificationsByTransactionId = ImmutableDictionary<long, TransactionModel.Classification>.Empty
               };
    }
}
