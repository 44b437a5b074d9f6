/*
 * Holds the loadable checkout state for one tax year: the report tiers, bundle offer and add-ons
 * on offer, plus the selected tier IDs and billing plan type. Its string constants name the
 * metadata keys and billing plan types that ReportTier matches to find thresholds.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;

public record CheckoutInfo : ILoadable
{
    /// <summary>
    /// Metadata keys whose values ReportTier parses as integer thresholds; nameof makes each
    /// constant's value equal its own name.
    /// </summary>
    public const string TransactionCountThreshold = nameof(TransactionCountThreshold);
    public const string TradeCountThreshold = nameof(TradeCountThreshold);
    
    public const string TransactionCountBillingPlan = nameof(TransactionCountBillingPlan);
    public const string TradeCountBillingPlan = nameof(TradeCountBillingPlan);
    public const string TransactionCountWithMicroTxRebatesBillingPlan = nameof(TransactionCountWithMicroTxRebatesBillingPlan);
    
    public int TaxYear { get; init; }
    public string? SelectedReportTierId { get; init; }
    public string? SelectedBundleReportTierId { get; init; }
    public string? BillingPlanType { get; init; }
    /// <summary>
    /// Nested objects and lists default to empty instead of null, so readers can enumerate them
    /// before anything loads.
    /// </summary>
    public ReportBundleOffer ReportBundleOffer { get; init; } = new();
    public IImmutableList<ReportTier> ReportTiers { get; init; } = ImmutableList<ReportTier>.Empty;
    public IImmutableList<AddOn> AddOns { get; init; } = ImmutableList<AddOn>.Empty;
    
    public LoadingValue LoadingValue { get; init; }
}
