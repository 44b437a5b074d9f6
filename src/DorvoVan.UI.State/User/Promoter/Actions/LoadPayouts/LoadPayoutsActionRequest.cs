/*
 * Requests a payout load; by default it is silent and asks for pending payouts of the default
 * campaign.
 */
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.State.Features.User.Promoter.Store;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPayouts;

public record LoadPayoutsActionRequest
{
    /// <summary>
    /// True leaves the loading flag untouched when the request is reduced.
    /// </summary>
    public bool Silent { get; init; } = true;
    public int PromoterId { get; init; }
    public int CampaignId { get; init; } = PromoterState.DefaultCampaignId;
    public PayoutStatus? PayoutStatus { get; init; } = API.Clients.BillingService.PayoutStatus.Pending;
}
