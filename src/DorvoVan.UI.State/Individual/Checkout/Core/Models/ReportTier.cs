/*
 * Represents one purchasable report tier and finds its usage threshold for a billing plan by
 * parsing an integer stored in its metadata under the key that matches that plan.
 */
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.UI.API.Clients.BillingService;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;

public record ReportTier
{
    public required string Id { get; init; }
    public required string Name { get; init; }
    public int Index { get; init; }
    public int PriceInCents { get; init; }
    public ReportTierPurchaseAvailability Availability { get; init; }
    public IImmutableDictionary<string, string> Metadata { get; init; } = ImmutableDictionary<string, string>.Empty;

    /// <summary>
    /// Both transaction-count plans read TransactionCountThreshold, and the trade-count plan reads
    /// TradeCountThreshold. An unknown or null plan returns null. A missing key also returns null,
    /// because its default Value fails to parse, and so does a non-integer value. For example,
    /// metadata TradeCountThreshold "500" with TradeCountBillingPlan returns 500.
    /// </summary>
    public int? GetThresholdForBillingPlanType(string billingPlanType)
    {
        switch (billingPlanType)
        {
            // The or pattern lets both transaction plans share one threshold key, and the match is
            // exact and case-sensitive.
            case CheckoutInfo.TransactionCountBillingPlan or
                CheckoutInfo.TransactionCountWithMicroTxRebatesBillingPlan:
                
                return int.TryParse(
                        Metadata.FirstOrDefault(o => o.Key == CheckoutInfo.TransactionCountThreshold).Value,
                        out var transactionCountThreshold)
                    ? transactionCountThreshold
                    : null;
                
            case CheckoutInfo.TradeCountBillingPlan:
                
                return int.TryParse(
                    Metadata.FirstOrDefault(o => o.Key == CheckoutInfo.TradeCountThreshold).Value, out var tradeCountThreshold)
                    ? tradeCountThreshold
                    : null;
            
            default:
                return null;
        }
    }
}
