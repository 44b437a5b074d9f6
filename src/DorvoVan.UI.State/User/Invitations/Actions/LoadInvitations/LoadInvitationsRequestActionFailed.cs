/*
 * Signals a failed invitations fetch; it carries no data.
 */
namespace DorvoVan.UI.State.Features.User.Invitations.Actions.LoadInvitations
{
    public record LoadInvitationsRequestActionFailed;
}
