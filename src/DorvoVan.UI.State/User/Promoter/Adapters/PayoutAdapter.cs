/*
 * Converts a billing-service payout into the local Payout model. Scalar fields and dates are
 * assigned directly, while the nested promoter, campaign and reward objects are handed to injected
 * adapters, so one payout conversion can run through PromoterAdapter and, via that, the profile,
 * promotion and balance adapters. The aliases above select the local Offer and Payout over the
 * remote types of the same name.
 */
using DorvoVan.UI.State.Abstractions;
using Offer = DorvoVan.UI.State.Features.User.Promoter.Models.Offer;
using Payout = DorvoVan.UI.State.Features.User.Promoter.Models.Payout;

namespace DorvoVan.UI.State.Features.User.Promoter.Adapters;

public class PayoutAdapter : IAdapter<Payout, API.Clients.BillingService.Payout> {
    /// <summary>
    /// All three adapters are needed by ToLocal; a null one fails only once a payout carrying that
    /// nested object is mapped.
    /// </summary>
    public PayoutAdapter(IAdapter<Models.Promoter, API.Clients.BillingService.Promoter> promoterAdapter, IAdapter<Offer, API.Clients.BillingService.Offer> offerAdapter,
        IAdapter<Models.Campaign, API.Clients.BillingService.Campaign> campaignAdapter) {
        _promoterAdapter = promoterAdapter;
        _offerAdapter = offerAdapter;
        _campaignAdapter = campaignAdapter;
    }

    private readonly IAdapter<Models.Promoter, API.Clients.BillingService.Promoter> _promoterAdapter;
    private readonly IAdapter<Offer, API.Clients.BillingService.Offer> _offerAdapter;
    private readonly IAdapter<Models.Campaign, API.Clients.BillingService.Campaign> _campaignAdapter;

    /// <summary>
    /// Each nested object is mapped only when present; a missing promoter, campaign or reward stays
    /// null in the result and never reaches an adapter.
    /// </summary>
    public Payout ToLocal(API.Clients.BillingService.Payout remote) {
        return new Payout {
            Id = remote.Id,
            Amount = remote.Amount,
            Promoter = remote.Promoter != null ? _promoterAdapter.ToLocal(remote.Promoter) : null,
            Campaign = remote.Campaign != null ? _campaignAdapter.ToLocal(remote.Campaign) : null,
            Reward = remote.Reward != null ? _offerAdapter.ToLocal(remote.Reward) : null,
            Status = remote.Status,
            Unit = remote.Unit,
            CreatedAt = remote.CreatedAt,
            DatePaid = remote.DatePaid,
            DueDate = remote.DueDate
        };
    }
}
