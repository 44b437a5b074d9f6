/*
 * A tax-year bundle offer, holding its discount percentage and the report tiers it covers, which
 * default to empty.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;

public record ReportBundleOffer
{
    public int TaxYear { get; init; }
    public double DiscountPercentage { get; set; }
    public IImmutableList<ReportTier> ReportTiers { get; init; } = ImmutableList<ReportTier>.Empty;
}
