/*
 * Immutable record for one promotion held in UI state: its ids, codes and referral link, the
 * offers in force for it, and counts and totals of visitors, leads, sales, refunds and
 * cancellations.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Models;

public record Promotion {
    public int Id { get; init; }
    public string Status { get; init; }
    public string RefId { get; init; }
    public string PromoCode { get; init; }
    public int PromoterId { get; init; }
    public int CampaignId { get; init; }
    public string TargetReachedAt { get; init; }
    /// <summary>
    /// Typed as Uri, so the link is held in parsed form, unlike the other text fields.
    /// </summary>
    public Uri ReferralLink { get; init; }
    public Offer CurrentOffer { get; init; }
    public Offer CurrentReferralReward { get; init; }
    public Offer CurrentPromotionReward { get; init; }
    public Offer CurrentTargetReward { get; init; }
    public int VisitorsCount { get; init; }
    public int LeadsCount { get; init; }
    public int CustomersCount { get; init; }
    public int RefundsCount { get; init; }
    public int CancellationsCount { get; init; }
    public int SalesCount { get; init; }
    public int SalesTotal { get; init; }
    public int RefundsTotal { get; init; }
}
