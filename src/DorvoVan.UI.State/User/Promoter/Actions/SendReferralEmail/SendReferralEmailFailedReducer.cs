/*
 * On a failed referral email send, marks that send's own loading value as loaded and records the
 * failure, leaving the promoter and payout LoadingValue untouched.
 */
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;

public class SendReferralEmailFailedReducer : Reducer<PromoterState, SendReferralEmailRequestFailed>
{
    public override PromoterState Reduce(PromoterState state, SendReferralEmailRequestFailed action)
    {
        return state with
        {
            SendReferralEmailLoadingValue = LoadingValue.Loaded,
            SendReferralEmailSucceeded = false
        };
    }
}
