/*
 * Sets Loading when a load is requested, leaving current invitations in place until the success or
 * failure reducer replaces them.
 */
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.LoadInvitations
{
    public class LoadInvitationsRequestReducer : Reducer<InvitationsState, LoadInvitationsRequestAction>
    {
        public override InvitationsState Reduce(InvitationsState state, LoadInvitationsRequestAction action) =>
            state with { LoadingValue = LoadingValue.Loading };
    }
}
