/*
 * Records a new transaction load request in ImportState before any data arrives. The list is
 * marked Loading, and the request's filters, sort direction, client pagination and request id
 * replace the stored values.
 */
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTransactions;

public class LoadImportTransactionsRequestReducer : Reducer<ImportState, LoadImportTransactionsActionRequest>
{
    public override ImportState Reduce(ImportState state, LoadImportTransactionsActionRequest action)
    {
        return state with
        {
            TransactionsListLoadingValue = LoadingValue.Loading,
            TransactionFilters = action.TransactionFilters,
            SortDirection = action.SortDirection,
            ClientPaginationDetails = action.ClientPaginationDetails,
            CurrentRequestId = action.RequestId
        };
    }
}
