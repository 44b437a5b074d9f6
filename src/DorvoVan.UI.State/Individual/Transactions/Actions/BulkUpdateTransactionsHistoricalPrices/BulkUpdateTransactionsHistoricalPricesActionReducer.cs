/*
 * Sets SaveMissingPricesAssetsLoadingValue to Loaded when the effect reports that the bulk
 * historical price update succeeded.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionsHistoricalPrices;

public class BulkUpdateTransactionsHistoricalPricesActionReducer : Reducer<TransactionWarningsState, BulkUpdateTransactionsHistoricalPricesAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, BulkUpdateTransactionsHistoricalPricesAction action)
    {
        // The failure reducer sets the same value, so both outcomes end the Loading value set by
        // the request reducer.
        return state with
        {
            SaveMissingPricesAssetsLoadingValue = LoadingValue.Loaded
        };
    }
}
