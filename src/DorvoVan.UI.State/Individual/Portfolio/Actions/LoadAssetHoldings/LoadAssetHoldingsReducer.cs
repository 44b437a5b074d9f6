/*
 * Applies a loaded page of asset holdings: it marks loading as done, copies the model's counts,
 * timestamp, report versions, sequence id and NFT count, and decides whether the NFT alert shows.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;

public class LoadAssetHoldingsReducer : Reducer<PortfolioState, LoadAssetHoldingsAction>
{
    public override PortfolioState Reduce(PortfolioState state, LoadAssetHoldingsAction action)
    {
        AssetHoldings assetHoldings = state.AssetHoldings with
        {
            LoadingValue = LoadingValue.Loaded,
            Entries = action.ReplaceEntries
                ? action.AssetHoldingsModel.Entries
                : state.AssetHoldings.Entries.AddRange(action.AssetHoldingsModel.Entries),
            TotalItemCount = action.AssetHoldingsModel.TotalItemCount,
            UpdateAtUtc = action.AssetHoldingsModel.UpdateAtUtc,
            AssetHoldingsLiveReportVersion = action.AssetHoldingsModel.AssetHoldingsLiveReportVersion,
            CurrentLiveReportVersion = action.AssetHoldingsModel.CurrentLiveReportVersion,
            SequenceId = action.AssetHoldingsModel.SequenceId,
            CurrentNftCount = action.AssetHoldingsModel.CurrentNftCount
        };

        return state with
        {
            AssetHoldings = assetHoldings,
            NftAlertVisible = (state.NftAlertVisible is null or true) && action.AssetHoldingsModel.CurrentNftCount > 0
        };
    }
}
