/*
 * Removes one transaction from the warning state: its entry leaves MissingHistoricalPriceIds and
 * its id leaves DistinctIds. Removing an absent id changes nothing. For example, DistinctIds {5,
 * 7} with id 5 becomes {7}.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.RemoveMissingHistoricalPrice;

public class RemoveMissingHistoricalPriceReducer : Reducer<TransactionWarningsState, RemoveMissingHistoricalPriceAction>
{
    public override TransactionWarningsState Reduce(
        TransactionWarningsState state,
        RemoveMissingHistoricalPriceAction action)
    {
        return state with
        {
            MissingHistoricalPriceIds = state.MissingHistoricalPriceIds.Remove(action.TransactionId),
            DistinctIds = state.DistinctIds.Remove(action.TransactionId)
        };
    }
}
