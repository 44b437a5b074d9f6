/*
 * Switching account updates the asset holdings selection and reloads holdings for that account.
 * The reducer stores the new account and clears any selected asset. The effect then requests
 * holdings for all assets from index zero with ClearItems set, so rows loaded for the previous
 * account are replaced rather than appended to.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SelectAccount;

public record SelectAccountAction
{
    public required Guid PlatformAccountId { get; init; }
}

public class SelectAccountReducer : Reducer<PortfolioState, SelectAccountAction>
{
    public override PortfolioState Reduce(PortfolioState state, SelectAccountAction action)
    {
        var assetHoldings = state.AssetHoldings with { SelectedAccountId = action.PlatformAccountId, SelectedAsset = null };
        
        return state with { AssetHoldings = assetHoldings };
    }
}

public class SelectAccountEffect : Effect<SelectAccountAction>
{
    public override Task HandleAsync(SelectAccountAction action, IDispatcher dispatcher)
    {
        // Asset is null here to match the selection the reducer just cleared.
        dispatcher.Dispatch(new LoadAssetHoldingsRequestAction
        {
            Asset = null,
            PlatformAccountId = action.PlatformAccountId,
            StartIndex = 0,
            ClearItems = true
        });
        
        return Task.CompletedTask;
    }
}
