/*
 * Endpoint path segments: bff, plus user, login, logout and connect-external-auth.
 */
namespace DorvoVan.UI.Infrastructure.Security.Common
{
    public static class Endpoints
    {
        public const string BFF = "bff";
        public const string User = "user";
        public const string Login = "login";
        public const string Logout = "logout";
        public const string ConnectExternalAuthentication = "connect-external-auth";
    }
}
