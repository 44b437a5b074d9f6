/*
 * Kind of change carried in AuthenticationMethodsUpdated.Type: linked or unlinked.
 */
namespace DorvoVan.Messaging.UserAccountsManager;

public enum AuthenticationMethodUpdateType
{
    Linked = 0,
    Unlinked = 1,
}
