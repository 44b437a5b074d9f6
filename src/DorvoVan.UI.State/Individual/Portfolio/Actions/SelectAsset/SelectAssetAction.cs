/*
 * Choosing an asset, or null for none, records it in the asset holdings selection and reloads
 * holdings filtered to it. The effect pairs the asset with the account already selected in state.
 * It starts from index zero and clears loaded items, so the list is rebuilt rather than extended.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SelectAsset;

public record SelectAssetAction(string? Asset);

public class SelectAssetReducer : Reducer<PortfolioState, SelectAssetAction>
{
    public override PortfolioState Reduce(PortfolioState state, SelectAssetAction action)
    {
        var assetHoldings = state.AssetHoldings with { SelectedAsset = action.Asset };

        return state with { AssetHoldings = assetHoldings };
    }
}

public class SelectAssetEffect : Effect<SelectAssetAction>
{
    private IState<PortfolioState> _portfolioState { get; }

    public SelectAssetEffect(IState<PortfolioState> portfolioState)
    {
        _portfolioState = portfolioState;
    }
    
    public override Task HandleAsync(SelectAssetAction action, IDispatcher dispatcher)
    {
        // Fluxor runs reducers before effects, so the selection is already updated; only the
        // account id is read from state.
        dispatcher.Dispatch(new LoadAssetHoldingsRequestAction
        {
            Asset = action.Asset,
            PlatformAccountId = _portfolioState.Value.AssetHoldings.SelectedAccountId,
            StartIndex = 0,
            ClearItems = true
        });
        
        return Task.CompletedTask;
    }
}
