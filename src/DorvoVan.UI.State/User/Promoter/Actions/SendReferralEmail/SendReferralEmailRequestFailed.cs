/*
 * Failure action that SendReferralEmailEffect.OnError dispatches after a caught send error.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;

public record SendReferralEmailRequestFailed;
