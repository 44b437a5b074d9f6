/*
 * On a failed percent-change request, marks every requested asset id as Loaded so loading
 * indicators stop, and leaves any stored percent values untouched. SetItems overwrites only those
 * ids, and a repeated id in AssetIds makes ToImmutableDictionary throw.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Fluxor;
using Loading = DorvoVan.UI.State.Infrastructure.Loading;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetPercentChange;

public class LoadAssetPercentChangeFailedReducer : Reducer<PortfolioState, LoadAssetPercentChangeRequestFailedAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadAssetPercentChangeRequestFailedAction action)
    {
        return state with
        {
            AssetPrices24HoursChangeLoadingValue = state
                .AssetPrices24HoursChangeLoadingValue
                .SetItems(action.AssetIds.ToImmutableDictionary(
                    key => key,
                    _ => Loading.Models.LoadingValue.Loaded))
        };
    }
}
