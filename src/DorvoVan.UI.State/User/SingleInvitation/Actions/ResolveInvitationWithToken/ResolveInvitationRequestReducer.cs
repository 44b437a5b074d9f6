/*
 * Sets the single-invitation state to loading when an accept or decline request is dispatched,
 * before the effect calls the user service.
 */
using DorvoVan.UI.State.Features.User.SingleInvitation.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Actions.ResolveInvitationWithToken;

public class ResolveInvitationRequestReducer : Reducer<SingleInvitationState, ResolveInvitationWithTokenActionRequest>
{
    public override SingleInvitationState Reduce(SingleInvitationState state, ResolveInvitationWithTokenActionRequest action)
        => state with { LoadingValue = LoadingValue.Loading };
}
