/*
 * Signals a failed promoter load; its reducer only marks loading as done.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Actions.LoadPromoter;

public record LoadPromoterActionRequestFailed;
