using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadAssetWarning;

public record LoadAssetBalanceWarningAction(string AssetId, Guid? PlatformAccountId, long? TransactionId);

/// <summary>
/// This reducer overrides nothing, so dispatching the action leaves the state unchanged.
/// </summary>
public class LoadAssetBalanceWarningReducer : Reducer<AssetBalanceReportState, LoadAssetBalanceWarningAction>;
