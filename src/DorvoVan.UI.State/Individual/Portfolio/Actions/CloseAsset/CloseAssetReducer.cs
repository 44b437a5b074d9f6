/*
 * Collapses an expanded asset: it removes the id from ExpandedByAssetId and clears Expanded on the
 * matching holdings entries, leaving the other entries as they are.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.CloseAsset;

public class CloseAssetReducer : Reducer<PortfolioState, CloseAssetAction>
{
    public override PortfolioState Reduce(PortfolioState state, CloseAssetAction action)
    {
        // An id that is not marked as expanded makes this a no-op, and the same state instance is
        // returned.
        if (state.ExpandedByAssetId.ContainsKey(action.AssetId))
        {
            return state with
            {
                ExpandedByAssetId = state.ExpandedByAssetId.Remove(action.AssetId),
                AssetHoldings = state.AssetHoldings with
                {
                    Entries = state.AssetHoldings.Entries.Select(e => e.AssetId != action.AssetId
                        ? e
                        : e with
                        {
                            Expanded = false
                        }).ToImmutableList()
                }
            };
        }

        return state;
    }
}
