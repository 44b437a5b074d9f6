/*
 * Query-string keys for the balance report page. Through nameof, each value equals its constant's
 * own name.
 */
namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;

public static class BalanceReportPageQueryParams
{
    public const string InitialAssetId = nameof(InitialAssetId);
    public const string InitialAccountId = nameof(InitialAccountId);
}
