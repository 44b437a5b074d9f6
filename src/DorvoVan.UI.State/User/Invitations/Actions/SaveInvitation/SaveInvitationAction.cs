/*
 * Record pairing an Invitation with a Guid id; only the id is settable.
 */
using DorvoVan.UI.State.Features.User.Invitations.Models;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.SaveInvitation;

public record SaveInvitationAction
{
    public Guid Id { get; set; }
    public Invitation Invitation { get; init; }
}
