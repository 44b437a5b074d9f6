/*
 * Runs when the percent-change request is dispatched and marks each requested asset id as Loading
 * before the effect's fetch completes. Other ids keep their marks. AssetIds must not repeat an id,
 * because ToImmutableDictionary throws on duplicate keys.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Fluxor;
using Loading = DorvoVan.UI.State.Infrastructure.Loading;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetPercentChange;

public class LoadAssetPercentChangeRequestReducer : Reducer<PortfolioState, LoadAssetPercentChangeRequestAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadAssetPercentChangeRequestAction action)
    {
        return state with
        {
            AssetPrices24HoursChangeLoadingValue = state
                .AssetPrices24HoursChangeLoadingValue
                .SetItems(action.AssetIds.ToImmutableDictionary(
                    key => key,
                    _ => Loading.Models.LoadingValue.Loading))
        };
    }
}
