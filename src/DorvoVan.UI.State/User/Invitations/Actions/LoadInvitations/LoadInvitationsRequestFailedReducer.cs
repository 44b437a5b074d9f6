/*
 * On a failed fetch, empties the invitations and still marks the state Loaded, so the loading
 * phase ends and invitations from an earlier load are not kept.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.LoadInvitations
{
    public class LoadInvitationsRequestFailedReducer : Reducer<InvitationsState, LoadInvitationsRequestActionFailed>
    {
        public override InvitationsState Reduce(InvitationsState state, LoadInvitationsRequestActionFailed action) =>
            state with
            {
                Invitations = ImmutableSortedDictionary<Guid, Invitation>.Empty,
                LoadingValue = LoadingValue.Loaded
            };
    }
}
