/*
 * On failure, only marks loading as finished. Any invitation already in state is kept, so
 * LoadingValue reads Loaded both after a success and after a failure.
 */
using DorvoVan.UI.State.Features.User.SingleInvitation.Actions.LoadInviteWithToken;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.SingleInvitation.Store.Reducers;

public class LoadInviteWithTokenRequestFailedReducer : Reducer<SingleInvitationState, LoadInviteWithTokenRequestFailed>
{
    public override SingleInvitationState Reduce(
        SingleInvitationState state,
        LoadInviteWithTokenRequestFailed action)
    {
        return state with { LoadingValue = LoadingValue.Loaded };
    }
}
