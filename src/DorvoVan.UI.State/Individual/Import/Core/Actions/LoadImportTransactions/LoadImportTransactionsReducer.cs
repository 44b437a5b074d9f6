/*
 * Applies the results of a transaction load to ImportState. It stores the loaded transaction ids
 * and the server's pagination details and marks the transaction list as Loaded, leaving every
 * other field unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTransactions;

public class LoadImportTransactionsReducer : Reducer<ImportState, LoadImportTransactionsAction>
{
    public override ImportState Reduce(ImportState state, LoadImportTransactionsAction action)
    {
        return state with
        {
            TransactionIds = action.TransactionIds,
            ServerPaginationDetails = action.ServerPaginationDetails,
            TransactionsListLoadingValue = LoadingValue.Loaded
        };
    }
}
