/*
 * Immutable data record for an offer; Payout refers to one through its Reward property, and
 * with-expressions produce changed copies.
 */
using System;
using DorvoVan.Messaging.UserAccountsManager;

namespace DorvoVan.UI.State.Features.User.Promoter.Models
{
    public record Offer
    {
        public int Id { get; init; }
        public string Name { get; init; }
        public string Unit { get; init; }
        public string Type { get; init; }
        public int Amount { get; init; }
        public int PerOfSale { get; init; }
        public string DefaultPromoCode { get; init; }
    }
}
