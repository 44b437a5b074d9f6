/*
 * Signals that loading checkout info failed, carrying no details.
 */
namespace DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.LoadCheckoutInfo;

public record LoadCheckoutInfoFailedAction;
