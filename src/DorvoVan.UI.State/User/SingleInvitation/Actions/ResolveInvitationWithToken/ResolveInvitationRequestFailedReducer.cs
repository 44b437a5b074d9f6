/*
 * When resolving the invitation fails, marks the state loaded again so the page stops waiting;
 * invitation and token stay as they were.
 */
using DorvoVan.UI.State.Features.User.SingleInvitation.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Actions.ResolveInvitationWithToken;

public class ResolveInvitationRequestFailedReducer : Reducer<SingleInvitationState, ResolveInvitationWithTokenRequestFailed>
{
    public override SingleInvitationState Reduce(SingleInvitationState state, ResolveInvitationWithTokenRequestFailed action)
        => state with { LoadingValue = LoadingValue.Loaded };
}
