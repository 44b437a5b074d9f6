using DorvoVan.Common.Enums;

namespace DorvoVan.Messaging.UserAccountsManager;

/// <summary>
/// Sent to UserId when an invitation between two users was created, updated or deleted.
/// </summary>
public class InvitationChanged
{
    public Guid UserId { get; set; }

    public DataChangeType ChangeType { get; set; }

    public InvitationChangedData? Data { get; set; }
}

/// <summary>
/// The two sides of the invitation.
/// </summary>
public class InvitationChangedData
{
    public Guid FromUserId { get; set; }

    public Guid ToUserId { get; set; }

    public string? FromName { get; set; }

    public string? ToName { get; set; }
}
