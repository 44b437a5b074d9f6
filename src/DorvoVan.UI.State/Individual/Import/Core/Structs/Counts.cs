using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Structs;

/// <summary>
/// A struct for keeping track of the transaction, deposit,
/// and withdrawal counts.
/// </summary>
public readonly struct Counts : IEquatable<Counts>
{
    /// <summary>
    /// No range checks are done, so negative counts are stored as given.
    /// </summary>
    public Counts(int tradeCount, int depositCount, int withdrawalCount)
    {
        TradeCount = tradeCount;
        DepositCount = depositCount;
        WithdrawalCount = withdrawalCount;
    }

    /// <summary>
    /// Gets the total number of trades.
    /// </summary>
    public int TradeCount { get; }

    /// <summary>
    /// Gets the total number of deposits.
    /// </summary>
    public int DepositCount { get; }

    /// <summary>
    /// Gets the total number of withdrawals.
    /// </summary>
    public int WithdrawalCount { get; }

    /// <summary>
    /// Gets the number of total transaction, deposits,
    /// and withdrawals.
    /// </summary>
    public long TotalCount => TradeCount + DepositCount + WithdrawalCount;

    /// <summary>
    /// Gets the default, empty counts object.
    /// </summary>
    public static Counts Empty => new(0, 0, 0);

    public bool Equals(Counts other) =>
        TradeCount == other.TradeCount
        && DepositCount == other.DepositCount
        && WithdrawalCount == other.WithdrawalCount;

    /// <summary>
    /// Only a boxed Counts can compare equal. Null or any other type returns false.
    /// </summary>
    public override bool Equals([NotNullWhen(true)] object? obj)
    {
        if (obj is Counts counts)
        {
            return Equals(counts);
        }

        return false;
    }

    public override int GetHashCode() =>
        HashCode.Combine(TradeCount, DepositCount, WithdrawalCount);

    public static bool operator ==(Counts x, Counts y) => x.Equals(y);

    public static bool operator !=(Counts x, Counts y) => !x.Equals(y);

    /// <summary>
    /// Each count is added separately, like Empty, and int overflow wraps.
    /// </summary>
    public static Counts operator +(Counts x, Counts y) => new(x.TradeCount + y.TradeCount, x.DepositCount + y.DepositCount, x.WithdrawalCount + y.WithdrawalCount);
}
