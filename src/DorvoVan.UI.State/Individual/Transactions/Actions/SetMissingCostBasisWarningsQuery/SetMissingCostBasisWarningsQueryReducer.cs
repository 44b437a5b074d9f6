/*
 * Stores the query's filters and sort direction in TransactionWarningsState; the matching effect
 * does any reload, and other fields such as pagination are left as they were.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SetMissingCostBasisWarningsQuery;

public class SetMissingCostBasisWarningsQueryReducer : Reducer<TransactionWarningsState, SetMissingCostBasisWarningsQueryAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, SetMissingCostBasisWarningsQueryAction action)
    {
        return state with
        {
            TransactionFilters = action.TransactionFilters,
            SortDirection = action.SortDirection,
        };
    }
}
