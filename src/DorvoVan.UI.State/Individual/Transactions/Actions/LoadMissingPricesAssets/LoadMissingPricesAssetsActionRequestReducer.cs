/*
 * Runs when a missing prices request is dispatched: sets the loading flag and empties
 * MissingPricesAssets, so results from an earlier fetch are not shown while waiting and a failed
 * fetch leaves the dictionary empty.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingPricesAssets;

public class LoadMissingPricesAssetsActionRequestReducer : Reducer<TransactionWarningsState, LoadMissingPricesAssetsActionRequest>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMissingPricesAssetsActionRequest action)
    {
        return state with
        {
            MissingPricesAssetsLoadingValue = LoadingValue.Loading,
            MissingPricesAssets = ImmutableDictionary<string, ImmutableList<MissingAssetPriceInfo>>.Empty
        };
    }
}
