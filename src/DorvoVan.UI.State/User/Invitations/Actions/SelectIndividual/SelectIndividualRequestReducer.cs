/*
 * Reducer that marks the invitation named by a SelectIndividualActionRequest as Loading when the
 * request is dispatched, replacing that entry in a copy of the state; the failure reducer later
 * sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.SelectIndividual;

public class SelectIndividualRequestReducer : Reducer<InvitationsState, SelectIndividualActionRequest>
{
    public override InvitationsState Reduce(InvitationsState state, SelectIndividualActionRequest action)
    {
        var invitation = state.Invitations[action.InvitationId] with
        {
            LoadingValue = LoadingValue.Loading
        };

        return state with
        {
            Invitations = state.Invitations.SetItem(invitation.Id, invitation)
        };
    }
}
