/*
 * Marker action that is dispatched when updating a user's purchase fails.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Actions.UpdateUserPurchase;

public record UpdateUserPurchaseActionRequestFailed;
