/*
 * Resets the Classify selection so that no transaction is selected or excluded: both ID sets
 * become empty and the select-all flag is cleared.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.ClearAllSelectedTransactions;

public record ClearAllSelectedTransactionsAction;

public class ClearAllSelectedTransactionsReducer : Reducer<ClassifyState, ClearAllSelectedTransactionsAction>
{
    public override ClassifyState Reduce(ClassifyState state, ClearAllSelectedTransactionsAction action)
    {
        // Only the selection fields change, and unstaged classifications and all other
        // ClassifyState fields are carried over unchanged.
        return state with
        {
            SelectedTransactionIds = ImmutableHashSet<long>.Empty, ExcludedTransactionIds = ImmutableHashSet<long>.Empty,
            SelectAllToggled = false
        };
    }
}
