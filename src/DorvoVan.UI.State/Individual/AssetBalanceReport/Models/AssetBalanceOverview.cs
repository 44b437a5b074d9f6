/*
 * Builds the immutable list of balance figures shown in an asset's overview, along with a loading
 * value. Create always adds a global balance and a cost basis balance, and it adds a platform
 * balance only when an account id is given.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Enums;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;

public record AssetBalanceOverview
{
    public static AssetBalanceOverview Create(Guid? platformAccountId,
                                              double?      globalBalance,
                                              double?      platformBalance,
                                              double?      costBasisBalance)
    {
        // The global balance comes first and the cost basis second, and the list keeps this order.
        // Null balances are still added with a null Value.
        var values = new List<AssetBalanceSummaryValue>
        {
            new()
            {
                Type  = AssetBalanceOverviewType.GlobalBalance,
                Value = globalBalance
            },
            new()
            {
                Type  = AssetBalanceOverviewType.CostBasisBalance,
                Value = costBasisBalance
            }
        };

        // This checks the account id, not the balance, so Create(null, 5, 7, 3) yields [Global 5,
        // CostBasis 3] and drops the 7.
        if (platformAccountId.HasValue)
        {
            values.Add(new AssetBalanceSummaryValue
            {
                Type  = AssetBalanceOverviewType.PlatformBalance,
                Value = platformBalance
            });
        }

        return new AssetBalanceOverview
        {
            Values = values.ToImmutableList()
        };
    }
    
    public LoadingValue                   LoadingValue { get; init; }
    /// <summary>
    /// The default is empty rather than null, so consumers can enumerate it without a null check.
    /// </summary>
    public IImmutableList<AssetBalanceSummaryValue> Values       { get; init; } = ImmutableList<AssetBalanceSummaryValue>.Empty;
}
