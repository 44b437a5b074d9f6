/*
 * Identifies a balance report by its asset id and optional platform account id, compared by record
 * value equality.
 */
namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;

public record AssetBalanceReportKey(string  AssetId, Guid?  PlatformAccountId)
{
    public static AssetBalanceReportKey Create(string assetId, Guid? platformAccountId)
    {
        return new AssetBalanceReportKey(assetId, platformAccountId);
    }
};
