/*
 * Failure action dispatched by UpdatePromoterEffect.OnError; it ends the update's loading state.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Actions.UpdatePromoter;

public record UpdatePromoterActionRequestFailed;
