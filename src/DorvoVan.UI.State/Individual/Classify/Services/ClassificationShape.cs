/*
 * Holds inclusive count bounds for one classification and tests record counts against them. Unset
 * minimums are 0 and unset maximums are int.MaxValue, so they do not constrain.
 */
namespace DorvoVan.UI.State.Features.Individual.Classify.Services;

public class ClassificationShape
{
    public int MinCredits { get; init; }
    public int MaxCredits { get; init; } = int.MaxValue;
    public int MinDebits { get; init; }
    public int MaxDebits { get; init; } = int.MaxValue;
    public int MinCombined { get; init; }
    public int MinFees { get; init; }
    public int MaxFees { get; init; } = int.MaxValue;
    public int MinFiatAssets { get; init; }
    public int MaxFiatAssets { get; init; } = int.MaxValue;
    public int MinMarginGains { get; init; }
    /// <summary>
    /// Unlike the other maximums this defaults to 0, so ValidMarginGain rejects any positive count
    /// unless the shape sets it.
    /// </summary>
    public int MaxMarginGains { get; init; }

    public bool ValidMarginGain(int count) => count >= MinMarginGains && count <= MaxMarginGains;
    
    /// <summary>
    /// Passes only when the count equals both bounds, so it is always false when MinFiatAssets and
    /// MaxFiatAssets differ, including with the defaults.
    /// </summary>
    public bool ValidFiatBuySell(int count)=> count == MinFiatAssets && count == MaxFiatAssets;

    public bool ValidTrade(int count) => count <= MaxFiatAssets;

    public bool ValidCredits(int count) => count >= MinCredits && count <= MaxCredits;

    public bool ValidDebits(int count) => count >= MinDebits && count <= MaxDebits;

    public bool ValidFees(int? count) => !count.HasValue || (count >= MinFees && count <= MaxFees);

    public bool ValidCombined(int credits, int debits) => credits + debits >= MinCombined;

    public bool ValidManualPosition(int count) => count == MinFiatAssets && count == MaxFiatAssets;

    public bool IsValid(int credits, int debits, int? fees = null) =>
        ValidCredits(credits) && ValidDebits(debits) && ValidFees(fees) && ValidCombined(credits, debits); // note that we don't validate fiat assets, since that's factored into which transactions are shown to the user
}
