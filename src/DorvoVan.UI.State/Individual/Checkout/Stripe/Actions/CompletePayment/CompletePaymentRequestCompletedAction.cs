/*
 * Action with no data that signals the payment-completion request has finished.
 */
namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;

public record CompletePaymentRequestCompletedAction;
