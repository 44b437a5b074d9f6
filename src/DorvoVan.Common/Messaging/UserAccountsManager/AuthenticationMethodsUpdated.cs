namespace DorvoVan.Messaging.UserAccountsManager;

/// <summary>
/// Sent when a sign-in provider was linked to or unlinked from the user.
/// </summary>
public class AuthenticationMethodsUpdated
{
    public AuthenticationMethodUpdateType Type { get; set; }

    public string Provider { get; set; } = string.Empty;
}
