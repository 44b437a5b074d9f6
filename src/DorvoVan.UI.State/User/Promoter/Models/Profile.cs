/*
 * Immutable record of a promoter's personal and contact details, reached through Promoter.Profile.
 */
using DorvoVan.Messaging.UserAccountsManager;

namespace DorvoVan.UI.State.Features.User.Promoter.Models
{
    public record Profile
    {
        public int Id { get; init; }
        public string FirstName { get; init; }
        public string LastName { get; init; }
        public string Website { get; init; }
        public string PaypalEmail { get; init; }
        public string AvatarUrl { get; init; }
        public string Description { get; init; }
        /// <summary>
        /// Profile equality calls this property's Equals, so it depends on how SocialAccounts
        /// defines equality.
        /// </summary>
        public SocialAccounts SocialAccounts { get; init; }
    }
}
