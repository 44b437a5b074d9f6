/*
 * Returns SaveMissingPricesAssetsLoadingValue to Loaded after a failed bulk historical price
 * update, clearing the Loading value the request reducer set.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionsHistoricalPrices;

public class BulkUpdateTransactionsHistoricalPricesActionRequestFailedReducer : Reducer<TransactionWarningsState, BulkUpdateTransactionsHistoricalPricesActionRequestFailed>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, BulkUpdateTransactionsHistoricalPricesActionRequestFailed action)
    {
        // Other TransactionWarningsState fields are copied unchanged by the with expression.
        return state with
        {
            SaveMissingPricesAssetsLoadingValue = LoadingValue.Loaded
        };
    }
}
