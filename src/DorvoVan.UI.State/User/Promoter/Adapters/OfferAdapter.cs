/*
 * Builds the local Offer model from a billing-service offer, assigning each of its seven fields as
 * is.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Promoter.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Adapters;

public class OfferAdapter : IAdapter<Offer, API.Clients.BillingService.Offer> {
    /// <summary>
    /// The payout adapter calls this for a payout's reward, and only when that reward is not null.
    /// </summary>
    public Offer ToLocal(API.Clients.BillingService.Offer remote) {
        return new Offer {
            Id = remote.Id,
            Name = remote.Name,
            Type = remote.Type,
            Unit = remote.Unit,
            Amount = remote.Amount,
            PerOfSale = remote.PerOfSale,
            DefaultPromoCode = remote.DefaultPromoCode
        };
    }
}
