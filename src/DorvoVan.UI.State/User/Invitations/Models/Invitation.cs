/*
 * Record of one invitation: both parties' ids, names and emails, the linked individual id, an
 * optional status, the send time and a UI loading flag.
 */
using DorvoVan.UI.State.Features.User.Invitations.Enums;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.User.Invitations.Models;

public record Invitation
{
    public LoadingValue LoadingValue { get; init; }
    public Guid Id { get; init; }
    public InvitationStatusType? Status { get; init; }
    public string SenderId { get; init; }
    public string SenderEmail { get; init; }
    public string RecipientEmail { get; init; }
    public string SenderName { get; init; }
    public string RecipientName { get; init; }
    public string RecipientId { get; init; }
    public Guid IndividualId { get; init; }
    public DateTime Sent { get; init; }

    public Invitation()
    {
        // Only SenderId starts as an empty string; the other strings stay null unless set in an
        // initializer.
        SenderId = string.Empty;
    }
}
