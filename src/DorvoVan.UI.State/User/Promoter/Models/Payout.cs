/*
 * Immutable record of one payout, tying an amount and status to the Offer, Promoter and Campaign
 * it belongs to.
 */
using DorvoVan.Messaging.UserAccountsManager;
using System;

namespace DorvoVan.UI.State.Features.User.Promoter.Models
{
    public record Payout
    {
        public int Id { get; init; }
        /// <summary>
        /// default! silences nullable warnings only; the value stays null until an object
        /// initializer sets it.
        /// </summary>
        public string Status { get; init; } = default!;
        public int Amount { get; init; }
        public string Unit { get; init; } = default!;
        public DateTimeOffset? DatePaid { get; init; }
        public DateTimeOffset? DueDate { get; init; }
        public DateTimeOffset? CreatedAt { get; init; }
        public Offer Reward { get; init; } = default!;
        public Promoter Promoter { get; init; } = default!;
        public Campaign Campaign { get; init; } = default!;
    }
}
