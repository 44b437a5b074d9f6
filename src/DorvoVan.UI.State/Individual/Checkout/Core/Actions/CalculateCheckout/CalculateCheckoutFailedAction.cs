/*
 * Signals a failed or skipped checkout calculation; its reducer only ends the loading state.
 */
namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;

public record CalculateCheckoutFailedAction;
