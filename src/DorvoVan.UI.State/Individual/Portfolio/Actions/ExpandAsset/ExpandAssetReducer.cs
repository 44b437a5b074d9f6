/*
 * Marks an asset as expanded both in ExpandedByAssetId and on its holdings entries; it is the
 * counterpart of CloseAssetReducer.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.ExpandAsset;

public class ExpandAssetReducer : Reducer<PortfolioState, ExpandAssetAction>
{
    public override PortfolioState Reduce(PortfolioState state, ExpandAssetAction action)
    {
        return state with
        {
            ExpandedByAssetId = state.ExpandedByAssetId.SetItem(action.AssetId, true),
            AssetHoldings = state.AssetHoldings with
            {
                Entries = state.AssetHoldings.Entries.Select(e => e.AssetId != action.AssetId
                    ? e
                    : e with
                    {
                        Expanded = true
                    }).ToImmutableList()
            }
        };
    }
}
