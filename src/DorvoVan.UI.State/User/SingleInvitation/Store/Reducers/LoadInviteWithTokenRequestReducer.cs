/*
 * When a lookup starts, marks the invitation as loading and records the request's token in state.
 * The previous Invitation stays until the success reducer replaces it.
 */
using DorvoVan.UI.State.Features.User.SingleInvitation.Actions.LoadInviteWithToken;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Store.Reducers;

public class LoadInviteWithTokenRequestReducer : Reducer<SingleInvitationState, LoadInviteWithTokenActionRequest>
{
    public override SingleInvitationState Reduce(
        SingleInvitationState state,
        LoadInviteWithTokenActionRequest action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loading,
            Token = action.Token,
        };
    }
}
