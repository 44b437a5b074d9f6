/*
 * Three kinds of balance overview: global, per platform and cost basis.
 */
namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Enums;

public enum AssetBalanceOverviewType
{
    GlobalBalance,
    PlatformBalance,
    CostBasisBalance
}
