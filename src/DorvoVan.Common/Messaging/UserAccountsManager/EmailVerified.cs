namespace DorvoVan.Messaging.UserAccountsManager;

/// <summary>
/// Sent when the user has verified their email address.
/// </summary>
public class EmailVerified
{
}
