/*
 * Turns a billing-service campaign into the local Campaign model by taking over its id, name and
 * description.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Promoter.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Adapters;

public class CampaignAdapter : IAdapter<Campaign, API.Clients.BillingService.Campaign> {
    /// <summary>
    /// Reads remote directly, so callers must pass a non-null campaign.
    /// </summary>
    public Campaign ToLocal(API.Clients.BillingService.Campaign remote) {
        return new Campaign {
            Id = remote.Id,
            Name = remote.Name,
            Description = remote.Description
        };
    }
}
