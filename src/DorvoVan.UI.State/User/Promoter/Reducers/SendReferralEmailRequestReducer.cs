/*
 * Marks the referral send as in progress when the request is dispatched. It also resets
 * SendReferralEmailSucceeded, so an earlier success does not show during the new send.
 */
using DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Reducers;

public class SendReferralEmailRequestReducer :
    Reducer<PromoterState, SendReferralEmailRequest>
{
    public override PromoterState Reduce(PromoterState state, SendReferralEmailRequest action)
    {
        return state with
        {
            SendReferralEmailLoadingValue = LoadingValue.Loading, SendReferralEmailSucceeded = false
        };
    }
}
