/*
 * Holds one report overview as an immutable record of capital-gain and income amounts, plus a
 * loading state required by ILoadable. Two totals are computed on each read rather than stored:
 * capital gain adds the short- and long-term parts, and taxable income adds only the income
 * categories flagged taxable, plus Other.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public record OverviewValues : ILoadable
{
    public LoadingValue LoadingValue { get; init; }

    public BigDecimal ShortTermCapitalGain { get; init; }

    public BigDecimal LongTermCapitalGain { get; init; }

    public BigDecimal TotalProfit { get; init; }

    public BigDecimal TotalLoss { get; init; }

    public BigDecimal TotalCapitalGain => ShortTermCapitalGain + LongTermCapitalGain;

    public BigDecimal Other { get; init; }

    public DynamicOverviewValue Airdrop { get; init; }

    public DynamicOverviewValue Forks { get; init; }

    public DynamicOverviewValue Mining { get; init; }

    public DynamicOverviewValue Staking { get; init; }

    public DynamicOverviewValue Income { get; init; }

    public DynamicOverviewValue Interest { get; init; }

    public DynamicOverviewValue IncomingGifts { get; init; }

    public DynamicOverviewValue Reward { get; init; }

    public DynamicOverviewValue RoyaltyIncome { get; init; }

    /// <summary>
    /// Each category adds its Value only when its IsTaxable is true, and Other is always added.
    /// OutgoingGifts, TotalProfit and TotalLoss are left out. Example: a taxable Airdrop of 100, a
    /// non-taxable Mining of 50 and Other of 10 give 110.
    /// </summary>
    public BigDecimal TotalTaxableIncome =>
        (Airdrop.IsTaxable ? Airdrop.Value : BigDecimal.Zero) +
        (Interest.IsTaxable ? Interest.Value : BigDecimal.Zero) +
        (Mining.IsTaxable ? Mining.Value : BigDecimal.Zero) +
        (Staking.IsTaxable ? Staking.Value : BigDecimal.Zero) +
        (Income.IsTaxable ? Income.Value : BigDecimal.Zero) +
        (IncomingGifts.IsTaxable ? IncomingGifts.Value : BigDecimal.Zero) +
        (Reward.IsTaxable ? Reward.Value : BigDecimal.Zero) +
        (Forks.IsTaxable ? Forks.Value : BigDecimal.Zero) +
        (RoyaltyIncome.IsTaxable ? RoyaltyIncome.Value : BigDecimal.Zero) +
        Other;

    public BigDecimal? TaxLossHarvesting { get; init; }

    public BigDecimal? EndOfYearPosition { get; init; }

    public BigDecimal? MissingBasisReconciliation { get; init; }

    public DynamicOverviewValue OutgoingGifts { get; init; }

    /// <summary>
    /// Every DynamicOverviewValue property starts as a fresh instance, so TotalTaxableIncome can
    /// read IsTaxable without a null check when an initializer leaves a category unset. Such a
    /// default instance counts as non-taxable.
    /// </summary>
    public OverviewValues()
    {
        Airdrop = new DynamicOverviewValue();
        Forks = new DynamicOverviewValue();
        Mining = new DynamicOverviewValue();
        Staking = new DynamicOverviewValue();
        Income = new DynamicOverviewValue();
        Interest = new DynamicOverviewValue();
        IncomingGifts = new DynamicOverviewValue();
        Reward = new DynamicOverviewValue();
        RoyaltyIncome = new DynamicOverviewValue();
        OutgoingGifts = new DynamicOverviewValue();
    }
}

/// <summary>
/// Pairs an amount with the flag that decides whether it counts toward TotalTaxableIncome.
/// </summary>
public record DynamicOverviewValue
{
    public bool IsTaxable { get; init; }

    public BigDecimal Value { get; init; }
}
