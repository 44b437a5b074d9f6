/*
 * Stores whether the portfolio table shows all assets by copying the action's required Value into
 * ShowingAllAssets, leaving all other state unchanged.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SetTableVisibility;

public class SetTableVisibilityReducer : Reducer<PortfolioState, SetTableVisibilityAction>
{
    public override PortfolioState Reduce(PortfolioState state, SetTableVisibilityAction action)
    {
        return state with { ShowingAllAssets = action.Value };
    }
}

public record SetTableVisibilityAction
{
    public required bool Value { get; init; }
}
