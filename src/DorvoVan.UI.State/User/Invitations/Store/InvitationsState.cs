/*
 * Holds the user's invitations keyed by Guid together with their load status, and derives filtered
 * views from them on each read. Unloading returns the empty state, so a reload starts with no
 * invitations. Whether a pending invitation counts as sent or received depends only on comparing
 * its SenderId with the caller's user id.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.User.Invitations.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.User.Invitations.Store;

public record InvitationsState : ILoadable<InvitationsState>
{
    public ImmutableSortedDictionary<Guid, Invitation> Invitations { get; init; } = ImmutableSortedDictionary<Guid, Invitation>.Empty;
    public LoadingValue LoadingValue { get; init; }
    /// <summary>
    /// Unload drops every invitation as well as resetting the loading flag.
    /// </summary>
    public InvitationsState Unload() => Empty;
    
    public static InvitationsState Empty => new()
    {
        Invitations = ImmutableSortedDictionary<Guid, Invitation>.Empty,
        LoadingValue = LoadingValue.Unloaded
    };

    /// <summary>
    /// True when at least one invitation is pending or accepted; invitations in any other status
    /// don't count, and an empty dictionary gives false.
    /// </summary>
    public bool HasInvitations => Invitations.Any(x => x.Value.Status is InvitationStatusType.Pending or InvitationStatusType.Accepted);

    public IImmutableList<Invitation> AcceptedInvitationsForUser =>
        Invitations.Values
            .Where(invitation => invitation.Status == InvitationStatusType.Accepted)
            .ToImmutableList();

    /// <summary>
    /// An invitation counts as received whenever its sender isn't userId, so any pending invitation
    /// from someone else appears here.
    /// </summary>
    public IImmutableList<Invitation> PendingReceivedInvitationsForUser(string userId)
    {
        return Invitations.Values
            .Where(invitation => invitation.Status == InvitationStatusType.Pending && invitation.SenderId != userId)
            .ToImmutableList();
    }

    public IImmutableList<Invitation> PendingSentInvitationsForUser(string userId)
    {
        return Invitations.Values
            .Where(invitation => invitation.Status == InvitationStatusType.Pending && invitation.SenderId == userId)
            .ToImmutableList();
    }
}
