/*
 * Carries one year's checkout data, already converted to local models, from the loading effect to
 * the reducer that copies it into state.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadCheckoutInfo;

public record LoadCheckoutInfoAction
{
    public string BillingPlanType { get; init; } = null!;

    public int TayYear { get; init; }

    public IImmutableList<ReportTier> ReportTiers { get; init; } = ImmutableList<ReportTier>.Empty;
    
    public ReportBundleOffer ReportBundleOffer { get; init; } = new();

    public IImmutableList<AddOn> AddOns { get; init; } = ImmutableList<AddOn>.Empty;
}
