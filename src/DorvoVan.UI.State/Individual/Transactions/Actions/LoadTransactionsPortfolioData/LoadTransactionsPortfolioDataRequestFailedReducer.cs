/*
 * Handles a failed portfolio request by still setting loading to Loaded, which ends the loading
 * state. It also removes the cached data for every requested id rather than leaving old values in
 * place.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsPortfolioData;

public class LoadTransactionsPortfolioDataRequestFailedReducer : Reducer<TransactionMetadataState,
    LoadTransactionsPortfolioDataRequestFailedAction>
{
    public override TransactionMetadataState Reduce(TransactionMetadataState state,
        LoadTransactionsPortfolioDataRequestFailedAction action)
    {
        return state with
        {
            TransactionPortfolioDataLoadingValue = LoadingValue.Loaded,
            TransactionPortfolioData = state.TransactionPortfolioData.RemoveRange(action.TransactionIds)
        };
    }
}
