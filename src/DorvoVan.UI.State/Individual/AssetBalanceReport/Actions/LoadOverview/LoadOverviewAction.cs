/*
 * Three records trace the overview load for one asset and an optional platform account: a request,
 * a result and a failure. The two reducers here write into AssetBalanceOverviewForAsset, keyed by
 * AssetBalanceReportKey built from the asset id and account id. The request reducer marks the
 * entry Loading and keeps any earlier balances. The result reducer replaces the entry with fresh
 * balances marked Loaded. Both must build the key from the same pair, so that the result
 * overwrites the Loading entry the request created.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadOverview;

/// <summary>
/// Carries the fetched balances; PlatformBalance is null when no platform account was given.
/// </summary>
public record LoadOverviewAction(
    string AssetId,
    Guid? PlatformAccountId,
    double? GlobalBalance,
    double? PlatformBalance,
    double? CostBasisBalance
);

public record LoadOverviewRequestAction(
    string AssetId,
    Guid? PlatformAccountId
);

public record LoadOverviewRequestFailed(
    string AssetId,
    Guid? PlatformAccountId
);

public class LoadOverviewReducer : Reducer<AssetBalanceReportState, LoadOverviewAction>
{
    /// <summary>
    /// SetItem swaps in a whole new overview instead of merging, so a balance that comes back null
    /// clears the earlier value.
    /// </summary>
    public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadOverviewAction action) =>
        state with
        {
            AssetBalanceOverviewForAsset =
                state.AssetBalanceOverviewForAsset.SetItem(
                    AssetBalanceReportKey.Create(action.AssetId, action.PlatformAccountId),
                    AssetBalanceOverview.Create(
                            action.PlatformAccountId,
                            action.GlobalBalance,
                            action.PlatformBalance,
                            action.CostBasisBalance)
                        with
                        {
                            LoadingValue = LoadingValue.Loaded
                        }
                )
            };
}

public class LoadOverviewRequestReducer : Reducer<AssetBalanceReportState, LoadOverviewRequestAction>
{
    public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadOverviewRequestAction action)
    {
        var key = AssetBalanceReportKey.Create(action.AssetId, action.PlatformAccountId);
        // Reuses the stored overview so earlier balances stay visible while a reload runs; a first
        // request gets a new entry with default balances.
        var assetBalanceOverview = state.AssetBalanceOverviewForAsset.ContainsKey(key)
            ? state.AssetBalanceOverviewForAsset[key]
            : AssetBalanceOverview.Create(
                action.PlatformAccountId, default, default, default);

        return state with
        {
            AssetBalanceOverviewForAsset = state.AssetBalanceOverviewForAsset.SetItem(
                key,
                assetBalanceOverview with
                {
                    LoadingValue = LoadingValue.Loading
                }
            )
        };
    }
}
