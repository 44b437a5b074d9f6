/*
 * Sets SaveMissingPricesAssetsLoadingValue to Loading when a bulk historical price request is
 * dispatched; the success or failure action sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionsHistoricalPrices;

public class BulkUpdateTransactionsHistoricalPricesActionRequestReducer : Reducer<TransactionWarningsState, BulkUpdateTransactionsHistoricalPricesActionRequest>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, BulkUpdateTransactionsHistoricalPricesActionRequest action)
    {
        return state with
        {
            SaveMissingPricesAssetsLoadingValue = LoadingValue.Loading
        };
    }
}
