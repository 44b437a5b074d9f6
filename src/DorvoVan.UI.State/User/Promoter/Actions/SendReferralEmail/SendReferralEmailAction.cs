/*
 * Success action that SendReferralEmailEffect dispatches once the billing service accepts the
 * send.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;

public record SendReferralEmailAction;
