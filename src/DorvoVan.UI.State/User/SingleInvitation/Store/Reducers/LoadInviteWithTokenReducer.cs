/*
 * On success, stores the fetched invitation and marks loading as finished. Token, which the
 * request reducer set, is left unchanged, as are the other state fields.
 */
using DorvoVan.UI.State.Features.User.SingleInvitation.Actions.LoadInviteWithToken;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Store.Reducers;

public class LoadInviteWithTokenReducer : Reducer<SingleInvitationState, LoadInviteWithTokenAction>
{
    public override SingleInvitationState Reduce(
        SingleInvitationState state,
        LoadInviteWithTokenAction action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loaded,
            Invitation = action.Invitation,
        };
    }
}
