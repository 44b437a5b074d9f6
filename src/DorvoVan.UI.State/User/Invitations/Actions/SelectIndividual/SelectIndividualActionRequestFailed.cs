/*
 * Failure message carrying only the id of the affected invitation.
 */
namespace DorvoVan.UI.State.Features.User.Invitations.Actions.SelectIndividual;

public record SelectIndividualActionRequestFailed
{
    public Guid InvitationId { get; init; }
}
