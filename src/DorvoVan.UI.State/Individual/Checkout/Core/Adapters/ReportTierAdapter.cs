/*
 * Copies a billing service report tier into the immutable ReportTier record used by checkout
 * state, and converting back throws NotSupportedException.
 */
using DorvoVan.UI.State.Abstractions;
using System;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.API.Clients.BillingService;

namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Adapters;

public class ReportTierAdapter : IAdapter<ReportTier, ReportTierModel>
{
    public ReportTier ToLocal(ReportTierModel remote)
    {
        var reportTier = new ReportTier
        {
            Id = remote.Id,
            Name = remote.Name,
            PriceInCents = remote.PriceInCents,
            Availability = remote.Availability,
            Index = remote.Index,
            Metadata = remote.Metadata.ToImmutableDictionary()
        };

        return reportTier;
    }

    public ReportTierModel ToRemote(ReportTier local)
    {
        throw new NotSupportedException();
    }
}
