/*
 * Request naming an invitation by id plus the Feature to open it under.
 */
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.SelectIndividual;

public record SelectIndividualActionRequest
{
    public Guid InvitationId { get; init; }
    public Feature Feature { get; init; }
}
