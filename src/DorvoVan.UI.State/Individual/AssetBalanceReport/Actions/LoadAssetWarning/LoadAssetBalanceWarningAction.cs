using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadAssetWarning;

public record LoadAssetBalanceWarningAction(string AssetId, Guid? PlatformAccountId, long? TransactionId);

/// <summary>
/// Stores the warning transaction under its (asset, account) key and marks the warning loaded; the
/// troubleshooting section is visible when the selected asset and account have a warning.
/// </summary>
public class LoadAssetBalanceWarningReducer : Reducer<AssetBalanceReportState, LoadAssetBalanceWarningAction>
{
    public override AssetBalanceReportState Reduce(AssetBalanceReportState state, LoadAssetBalanceWarningAction action)
    {
        var loaded = state with
        {
            WarningForAssetAccount = state.WarningForAssetAccount.SetItem(
                AssetBalanceReportKey.Create(action.AssetId, action.PlatformAccountId), action.TransactionId),
            AssetBalanceWarningLoadingValue = LoadingValue.Loaded
        };
        return loaded with { TroubleshootingSectionVisible = loaded.SelectedAssetBalanceWarningTransactionId is not null };
    }
}
