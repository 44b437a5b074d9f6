/*
 * Data-free marker action that the assets effect dispatches when its request fails.
 */
namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportAssets;

public record LoadBalanceReportAssetsRequestFailed;
