/*
 * Applies a successful missing prices fetch: stores the per-asset lists from the action and marks
 * the data loaded, replacing the empty dictionary the request reducer set.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingPricesAssets;

public class LoadMissingPricesAssetsActionReducer : Reducer<TransactionWarningsState, LoadMissingPricesAssetsAction>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMissingPricesAssetsAction action)
    {
        return state with
        {
            MissingPricesAssetsLoadingValue = LoadingValue.Loaded,
            MissingPricesAssets = action.MissingPricesAssets
        };
    }
}
