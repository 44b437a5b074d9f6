/*
 * On a successful fetch, replaces the stored invitations wholesale with the action's dictionary
 * and marks the state Loaded, ending the Loading phase.
 */
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.LoadInvitations
{
    public class LoadInvitationsReducer : Reducer<InvitationsState, LoadInvitationsAction>
    {
        public override InvitationsState Reduce(InvitationsState state, LoadInvitationsAction action) =>
            state with
            {
                Invitations = action.Invitations,
                LoadingValue = LoadingValue.Loaded
            };
    }
}
