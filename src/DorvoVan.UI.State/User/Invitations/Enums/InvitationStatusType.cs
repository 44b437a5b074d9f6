/*
 * Invitation outcomes. Pending, the zero value, is the default.
 */
namespace DorvoVan.UI.State.Features.User.Invitations.Enums;

public enum InvitationStatusType
{
	Pending,
	Accepted,
	Rejected
}
