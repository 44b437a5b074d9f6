/*
 * Marks the asset balance warning as loading when a warning is requested. The
 * LoadAssetBalanceWarningAction reducer later sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadAssetWarning;

/// <summary>
/// PlatformAccountId may be null, matching the nullable account in the warning key.
/// </summary>
public record LoadAssetBalanceWarningRequestAction(string AssetId, Guid? PlatformAccountId);

public class LoadAssetBalanceWarningRequestReducer : Reducer<AssetBalanceReportState, LoadAssetBalanceWarningRequestAction>
{
    public override AssetBalanceReportState Reduce(
        AssetBalanceReportState state,
        LoadAssetBalanceWarningRequestAction action
    ) =>
        state with
        {
            AssetBalanceWarningLoadingValue = LoadingValue.Loading
        };
}
