/*
 * Records a successful referral email send: its own loading value becomes loaded and the success
 * flag becomes true, separate from the promoter LoadingValue.
 */
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;

public class SendReferralEmailReducer : Reducer<PromoterState, SendReferralEmailAction>
{
    public override PromoterState Reduce(PromoterState state, SendReferralEmailAction action)
    {
        return state with
        {
            SendReferralEmailLoadingValue = LoadingValue.Loaded,
            SendReferralEmailSucceeded = true
        };
    }
}
