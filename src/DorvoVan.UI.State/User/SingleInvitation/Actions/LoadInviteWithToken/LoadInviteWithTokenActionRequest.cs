/*
 * Action requesting an invitation by id and token; the id must parse as a GUID.
 */
namespace DorvoVan.UI.State.Features.User.SingleInvitation.Actions.LoadInviteWithToken;

public record LoadInviteWithTokenActionRequest
{
    public string InvitationId { get; init; } = null!;

    public string Token { get; init; } = null!;
}
