/*
 * Sets portfolio data to Loading when the request action is dispatched. The success or failure
 * reducer sets it back to Loaded once the effect dispatches its result.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsPortfolioData;

public class LoadTransactionsPortfolioDataRequestReducer : Reducer<TransactionMetadataState,
    LoadTransactionsPortfolioDataRequestAction>
{
    public override TransactionMetadataState Reduce(TransactionMetadataState state,
        LoadTransactionsPortfolioDataRequestAction action)
    {
        return state with { TransactionPortfolioDataLoadingValue = LoadingValue.Loading };
    }
}
