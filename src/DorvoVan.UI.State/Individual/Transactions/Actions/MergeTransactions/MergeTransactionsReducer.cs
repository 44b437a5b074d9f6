/*
 * After a successful merge, marks the merge as Loaded and resets the bulk selection: selected and
 * excluded ids become empty, select-all is switched off and BulkTransactionActionsActionBarId is
 * cleared, so no merged id stays selected.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.MergeTransactions;

public class MergeTransactionsReducer : Reducer<ClassifyState, MergeTransactionsAction>
{
    public override ClassifyState Reduce(ClassifyState state, MergeTransactionsAction action)
    {
        return state with
        {
            MergeTransactionsLoadingValue = LoadingValue.Loaded,
            SelectedTransactionIds = ImmutableHashSet<long>.Empty,
            ExcludedTransactionIds = ImmutableHashSet<long>.Empty,
            SelectAllToggled = false,
            BulkTransactionActionsActionBarId = null
        };
    }
}
