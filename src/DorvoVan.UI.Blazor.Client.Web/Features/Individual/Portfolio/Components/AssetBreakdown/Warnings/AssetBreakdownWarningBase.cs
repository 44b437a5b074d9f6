/*
 * Holds the parameters and link builders shared by the asset breakdown warning icons. For an asset
 * id such as "BTC", `BalanceReportRoute` gives
 * "/individual/asset-balance-report?InitialAssetId=BTC".
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown.Warnings;

public class AssetBreakdownWarningBase : StatefulComponent
{
    [Parameter] public required AssetHoldingsEntry AssetHoldingsEntry { get; set; }
    [Parameter] public required AssetHoldingsEntryContext Context { get; set; }

    protected static string MissingBasisTroubleshootingRoute(string assetId) =>
        $"/individual/missing-basis-troubleshooting?InitialAssetId={assetId}";

    protected static string BalanceReportRoute(string assetId) =>
        $"/individual/asset-balance-report?InitialAssetId={assetId}";
}
