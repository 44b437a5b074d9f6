/*
 * Immutable root record for a promoter, combining identifiers, three balances, a Profile and its
 * promotions.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.User.Promoter.Models
{
    public record Promoter
    {
        public int Id { get; init; }
        public string CustId { get; init; }
        public string Email { get; init; }
        public int DefaultPromotionId { get; init; }
        public string DefaultRefId { get; init; }
        public string Note { get; init; }
        public Balance EarningsBalance { get; init; }
        public Balance CurrentBalance { get; init; }
        public Balance PaidBalance { get; init; }

        public Profile Profile { get; init; }
        /// <summary>
        /// Defaults to an empty list, not null, so Promotions can be enumerated when an initializer
        /// leaves it unset.
        /// </summary>
        public IImmutableList<Promotion> Promotions { get; init; } = ImmutableList<Promotion>.Empty;
    }
}
