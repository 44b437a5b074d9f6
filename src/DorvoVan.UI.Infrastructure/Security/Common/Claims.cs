/*
 * Claim type names read from user claims. Email maps to the "name" claim and Access.Email to
 * "ext_name"; the Access IDs use the at_ prefix.
 */
namespace DorvoVan.UI.Infrastructure.Security.Common
{
    public static class Claims
    {
        public const string SessionId = "sid";
        public const string Subject = "sub";
        public const string Email = "name";
        public const string LogoutUrl = "bff:logout_url";
        public const string EmailVerified = "email_verified";
        public const string Role = "role";

        public static class Access
        {
            public const string UserId = "at_user_id";
            public const string AgentId = "at_agent_id";
            public const string IndividualId = "at_individual_id";
            public const string Email = "ext_name";
        }
    }
}
