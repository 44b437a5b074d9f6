/*
 * Builds a local ReportBundleOffer from the billing service model and hands each tier to the
 * injected tier adapter, so tier mapping is defined in one place; ToRemote throws
 * NotSupportedException.
 */
using DorvoVan.UI.State.Abstractions;
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.API.Clients.BillingService;


namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Adapters;

public class ReportBundleOfferAdapter(IAdapter<ReportTier, ReportTierModel> reportTierAdapter)
    : IAdapter<ReportBundleOffer, ReportBundleOfferModel>
{
    public ReportBundleOffer ToLocal(ReportBundleOfferModel remote)
    {
        var reportBundleOffer = new ReportBundleOffer()
        {
            TaxYear = remote.TaxYear,
            DiscountPercentage = remote.DiscountPercentage,
            ReportTiers = remote.ReportTiers.Select(o => reportTierAdapter.ToLocal(o)).ToImmutableList()
        };
        return reportBundleOffer;
    }

    public ReportBundleOfferModel ToRemote(ReportBundleOffer local)
    {
        throw new System.NotSupportedException();
    }
}
