/*
 * Marks the single-invitation state as loaded once the invitation update succeeds, leaving
 * invitation and token unchanged.
 */
using DorvoVan.UI.State.Features.User.SingleInvitation.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Actions.ResolveInvitationWithToken;

public class ResolveInvitationReducer : Reducer<SingleInvitationState, ResolveInvitationWithTokenAction>
{
    public override SingleInvitationState Reduce(SingleInvitationState state, ResolveInvitationWithTokenAction action)
        => state with { LoadingValue = LoadingValue.Loaded };
}
