using System.Collections.Generic;
using System.Linq;
using DorvoVan.Common;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Common.Interfaces;
using SupportedFiat = DorvoVan.Common.SupportedFiat;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Models;

public record AssetHoldingsEntry : IExpandable
{
    /// <summary>
    /// Gets AssetId for an individual asset. This is properly formatted to
    /// include their AssetTicker and blockchain protocol.
    /// </summary>
    public required string AssetId { get; init; }

    /// <summary>
    /// Amount of cryptocurrency, based on the balance of all wallets and transactions
    /// </summary>
    public required double Amount { get; init; }

    /// <summary>
    /// Percentage of an individual asset's value in comparison to the value of all assets
    /// </summary>
    public required double Allocation { get; init; }

    /// <summary>
    /// Gets the sum of costs for each asset pool for a given asset.
    /// </summary>
    public double? CostBasis { get; init; }

    /// <summary>
    /// Lifted nullable division, so the result is null if either operand is null. A zero amount
    /// gives Infinity or NaN instead of throwing. For example, a CostBasis of 300 over an amount of
    /// 2 gives 150.
    /// </summary>
    public double? CostBasisPerCoin => CostBasis / CurrentAssetPoolAmount;

    /// <summary>
    /// Gets <see cref="Price"/> of an individual asset
    /// </summary>
    public double? LatestPrice { get; init; }

    /// <summary>
    /// Gets calculated market value of an individual asset in the
    /// same currency as specified in user preferences
    /// </summary>
    public double? MarketValue { get; init; }

    public double? UnrealizedReturn { get; init; }

    public double? CurrentAssetPoolAmount { get; init; }
    /// <summary>
    /// Defaults to an empty sequence, so readers can enumerate it without a null check unless null
    /// is set explicitly.
    /// </summary>
    public IEnumerable<AssetHoldingsWarning> Warnings { get; init; } = Enumerable.Empty<AssetHoldingsWarning>();

    /// <summary>
    /// Optional platform account ID. This field is deliberately omitted
    /// from holdings (portfolio) report ordinarily. It is expected to be populated
    /// for asset holding entries specifically for zero-balance on tax-loss harvesting data.
    /// </summary>
    public Guid? PlatformAccountId { get; init; }

    /// <summary>
    /// The preferred currency for this <see cref="AssetHoldingsEntry"/> to be displayed in. The report service fetching logic is responsible for making sure that all other currencies are properly converted to or from this one.
    /// </summary>
    public SupportedFiat Currency { get; init; }

    /// <summary>
    /// UI expansion state required by IExpandable; it is stored on the record, so toggling it
    /// produces a new instance.
    /// </summary>
    public bool Expanded { get; init; }
}
