/*
 * Carries fetched invitations, keyed and sorted by id, to LoadInvitationsReducer; empty unless
 * set.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.User.Invitations.Models;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.LoadInvitations
{
    public record LoadInvitationsAction
    {
        public ImmutableSortedDictionary<Guid, Invitation> Invitations { get; init; } = ImmutableSortedDictionary<Guid, Invitation>.Empty;
    }
}
