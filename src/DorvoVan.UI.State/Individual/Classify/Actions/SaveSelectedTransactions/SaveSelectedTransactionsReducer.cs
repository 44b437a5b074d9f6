/*
 * After a successful bulk save, sets the loading flag to Loaded and resets every selection field:
 * it empties the selected and excluded ids, turns off select-all and clears the action bar id.
 * SelectForBulkClassifyReducer then assigns a new bar id on the next selection.
 */
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveSelectedTransactions;

public class SaveSelectedTransactionsReducer : Reducer<ClassifyState, SaveSelectedTransactionsAction>
{
    public override ClassifyState Reduce(ClassifyState state, SaveSelectedTransactionsAction action)
    {
        return state with
        {
            SaveClassificationRequestLoadingValue = LoadingValue.Loaded,
            SelectedTransactionIds = ImmutableHashSet<long>.Empty,
            ExcludedTransactionIds = ImmutableHashSet<long>.Empty,
            SelectAllToggled = false,
            BulkTransactionActionsActionBarId = null
        };
    }
}
