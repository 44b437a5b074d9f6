/*
 * Reducer that, on SelectIndividualActionRequestFailed, copies the named invitation with
 * LoadingValue set to Loaded and stores it back under its own Id, returning a new state record
 * rather than changing the old one.
 */
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Invitations.Actions.SelectIndividual;

public class SelectIndividualRequestFailedReducer : Reducer<InvitationsState, SelectIndividualActionRequestFailed>
{
    public override InvitationsState Reduce(InvitationsState state, SelectIndividualActionRequestFailed action)
    {
        var invitation = state.Invitations[action.InvitationId] with
        {
            LoadingValue = LoadingValue.Loaded
        };

        return state with
        {
            Invitations = state.Invitations.SetItem(invitation.Id, invitation)
        };
    }
}
