/*
 * Merges fetched percent changes into the portfolio state and marks each returned id Loaded.
 * SetItems overwrites matching keys and keeps the rest. Only ids present in the response are
 * marked, so a requested id the service did not return keeps the Loading mark set by the request
 * reducer.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Fluxor;
using Loading = DorvoVan.UI.State.Infrastructure.Loading;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetPercentChange;

public class LoadAssetPercentChangeReducer : Reducer<PortfolioState, LoadAssetPercentChangeAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadAssetPercentChangeAction action)
    {
        return state with
        {
            AssetPrices24HoursChange = state.AssetPrices24HoursChange.SetItems(action.AssetPercentChanges),
            AssetPrices24HoursChangeLoadingValue = state
                .AssetPrices24HoursChangeLoadingValue
                .SetItems(action.AssetPercentChanges.ToImmutableDictionary(o => o.Key, _ => Loading.Models.LoadingValue.Loaded))
        };
    }
}
