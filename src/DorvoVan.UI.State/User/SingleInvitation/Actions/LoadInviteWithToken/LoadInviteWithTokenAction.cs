/*
 * Action carrying the invitation fetched by token, dispatched when the lookup succeeds.
 */
using DorvoVan.UI.State.Features.User.Invitations.Models;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Actions.LoadInviteWithToken;

public record LoadInviteWithTokenAction
{
    public Invitation Invitation { get; init; } = null!;
}
