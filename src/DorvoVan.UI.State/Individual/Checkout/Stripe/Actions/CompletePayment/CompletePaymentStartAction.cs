/*
 * Action with no data whose reducer marks payment submission as loading.
 */
namespace DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;

public record CompletePaymentStartAction;
