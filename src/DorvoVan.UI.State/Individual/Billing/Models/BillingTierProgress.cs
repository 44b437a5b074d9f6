/*
 * Immutable, loadable record of tier usage: a current count against an optional threshold, where a
 * missing threshold means no limit and is shown as ∞. It sorts by tier name and turns usage into
 * display text and a capped percentage.
 */
using System.Globalization;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Billing.Models;

public record BillingTierProgress : IComparable<BillingTierProgress>, ILoadable
{
    private const int ThresholdPercentage = 100;

    public int Current { get; init; }

    public int? Threshold { get; init; }

    public int? RebatableMicroTxCount { get; init; }

    public bool IsUnlimited { get; init; }

    public string? TierName { get; init; }

    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    /// Uses ordinal string comparison on TierName, and any instance sorts after a null one.
    /// </summary>
    public int CompareTo(BillingTierProgress? other) => other != null ? string.Compare(TierName, other.TierName, StringComparison.Ordinal) : 1;

    private string ThresholdAsString(CultureInfo cultureInfo) => Threshold?.ToString("N0", cultureInfo) ?? "∞";
    
    public string ToDisplayString(CultureInfo cultureInfo) => $"{Current.ToString("N0", cultureInfo)}/{ThresholdAsString(cultureInfo)}";

    public int Percent
    {
        get
        {
            // With no threshold, a fixed 1 is returned instead of a computed percentage.
            if (Threshold == null)
                return 1;

            // Example: Current 250 and Threshold 1000 give 25.0, floored to 25. Current 1500 gives
            // 150, capped at 100. A zero threshold with a positive Current gives infinity, which
            // the cap also turns into 100.
            var calculatedPercent = (double) Current / (int) Threshold * 100;
            return calculatedPercent > ThresholdPercentage ? ThresholdPercentage : (int) Math.Floor(calculatedPercent);
        }
    }
}
