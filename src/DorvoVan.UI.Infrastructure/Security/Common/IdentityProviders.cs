/*
 * Identity provider names: Google and InternalGoogle.
 */
namespace DorvoVan.UI.Infrastructure.Security.Common;

public static class IdentityProviders
{
    public const string Google = "Google";
    public const string InternalGoogle = "InternalGoogle";
}
