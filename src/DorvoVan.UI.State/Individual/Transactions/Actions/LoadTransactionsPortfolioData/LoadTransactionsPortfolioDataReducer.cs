/*
 * Applies a finished portfolio load by marking loading as done, first removing ids reported with
 * no data and then setting the returned entries. For example, if id 7 had cached data but the
 * latest response lacked it, its entry is dropped.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsPortfolioData;

public class LoadTransactionsPortfolioDataReducer : Reducer<TransactionMetadataState,
    LoadTransactionsPortfolioDataAction>
{
    public override TransactionMetadataState Reduce(TransactionMetadataState state,
        LoadTransactionsPortfolioDataAction action)
    {
        return state with
        {
            TransactionPortfolioDataLoadingValue = LoadingValue.Loaded,
            TransactionPortfolioData = state.TransactionPortfolioData
                .RemoveRange(action.TransactionIdsWithNoPortfolioData)
                .SetItems(action.TransactionPortfolioData)
        };
    }
}
