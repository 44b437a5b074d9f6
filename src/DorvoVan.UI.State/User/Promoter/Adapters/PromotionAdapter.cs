/*
 * Maps a billing-service promotion into the local promotion model. Scalar fields such as ids,
 * status, codes, counts and totals are copied one-to-one. The four nested offers go through the
 * injected offer adapter. Only the remote-to-local direction works, and ToRemote throws
 * NotSupportedException.
 */
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Promoter.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Adapters;

public class PromotionAdapter : IAdapter<Models.Promotion, API.Clients.BillingService.Promotion>
{
    /// <summary>
    /// One offer adapter serves all four offer properties, so current offer and rewards map the
    /// same way.
    /// </summary>
    private readonly IAdapter<Models.Offer, API.Clients.BillingService.Offer> _offerAdapter;

    public PromotionAdapter(IAdapter<Models.Offer, API.Clients.BillingService.Offer> offerAdapter)
    {
        _offerAdapter = offerAdapter;
    }

    public Models.Promotion ToLocal(API.Clients.BillingService.Promotion remote)
    {
        // A null nested offer stays null and is never passed to the offer adapter. Counts and
        // totals are copied as they are, without validation. For example, a remote promotion with
        // only CurrentOffer set yields three null reward properties.
        return new Models.Promotion
        {
            Id = remote.Id,
            Status = remote.Status,
            RefId = remote.RefId,
            CampaignId = remote.CampaignId,
            PromoterId = remote.PromoterId,
            PromoCode = remote.PromoCode,
            ReferralLink = remote.ReferralLink,
            CancellationsCount = remote.CancellationsCount,
            CustomersCount = remote.CustomersCount,
            LeadsCount = remote.LeadsCount,
            RefundsCount = remote.RefundsCount,
            SalesCount = remote.SalesCount,
            VisitorsCount = remote.VisitorsCount,
            SalesTotal = remote.SalesTotal,
            RefundsTotal = remote.RefundsTotal,
            TargetReachedAt = remote.TargetReachedAt,
            CurrentOffer = remote.CurrentOffer is not null ? _offerAdapter.ToLocal(remote.CurrentOffer) : null,
            CurrentPromotionReward = remote.CurrentPromotionReward is not null
                ? _offerAdapter.ToLocal(remote.CurrentPromotionReward)
                : null,
            CurrentReferralReward = remote.CurrentReferralReward is not null
                ? _offerAdapter.ToLocal(remote.CurrentReferralReward)
                : null,
            CurrentTargetReward = remote.CurrentTargetReward is not null
                ? _offerAdapter.ToLocal(remote.CurrentTargetReward)
                : null
        };
    }

    public API.Clients.BillingService.Promotion ToRemote(Models.Promotion local)
    {
        // Promotions are read-only on this side, so any attempt to convert one back fails here.
        throw new NotSupportedException();
    }
}
