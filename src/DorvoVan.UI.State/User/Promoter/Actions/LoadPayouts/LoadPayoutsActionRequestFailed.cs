/*
 * Signals a failed payout load; its reducer marks loading done and keeps the old payouts.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPayouts;

public record LoadPayoutsActionRequestFailed;
