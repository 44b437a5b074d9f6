/*
 * On failure only the loading flag moves to Loaded; MissingPricesAssets keeps what it holds, which
 * after the request reducer is the empty dictionary, so no entries are shown.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingPricesAssets;

public class LoadMissingPricesAssetsActionRequestFailedReducer : Reducer<TransactionWarningsState, LoadMissingPricesAssetsActionRequestFailed>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMissingPricesAssetsActionRequestFailed action)
    {
        return state with
        {
            MissingPricesAssetsLoadingValue = LoadingValue.Loaded
        };
    }
}
