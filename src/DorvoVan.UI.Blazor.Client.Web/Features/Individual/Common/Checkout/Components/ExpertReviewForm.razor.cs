/*
 * Renders the expert-review checkout as an EditForm that holds a payment area, a total line and a
 * Buy Now button. The payment area shows a card-details skeleton until the checkout state reports
 * Loaded, and then shows a PaymentElements child. That child is captured by reference while
 * rendering, and the button's click is forwarded to it. Payment success from the child is passed
 * back out through the parent's OnCompletePaymentSuccess. The price comes from the checkout state
 * in cents and is formatted with the individual state's fiat currency.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Models;
using DorvoVan.UI.Blazor.Components.Common.ContentLoading;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public class ExpertReviewForm : StatefulComponent
{
    /// <summary>
    /// The same id is given to the EditForm and to CheckoutButton's FormId, so the button is tied
    /// to this form.
    /// </summary>
    private const string FormId = "purchase-expert-review-form";

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IStateLoader<ExpertReviewCheckoutState> ExpertReviewCheckoutState { get; set; }

    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Parameter]
    public EventCallback OnCompletePaymentSuccess { get; set; }

    private CheckoutFormModel _formModel;

    private PaymentElements _paymentElements;
    private EditContext _context;

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // The model and EditContext are created once here, so the EditForm gets the same context
        // on every re-render instead of a new one.
        _formModel = new CheckoutFormModel();
        _context = new EditContext(_formModel);
    }


    private void ConfirmPurchase()
    {
        // _paymentElements is assigned only after the loaded branch has rendered PaymentElements,
        // so a click before then does nothing; the returned Task is discarded.
        _paymentElements?.ConfirmPurchase();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-full mt-8");

        builder.OpenComponent<EditForm>(2);
        builder.AddComponentParameter(3, "EditContext", _context);
        builder.AddComponentParameter(4, "id", FormId);
        builder.AddComponentParameter(5, "class", "max-w-3xl w-full");
        // The lambda ignores the EditContext argument that EditForm supplies and always returns
        // BuildFormContent as the child fragment.
        builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(_ => BuildFormContent));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildFormContent(RenderTreeBuilder builder)
    {
        // Read through the base type so the same value can be handed to ContentLoader's check and
        // to CheckoutButton.
        BaseCheckoutState checkoutState = ExpertReviewCheckoutState.Value;

        builder.OpenComponent<ContentLoader>(7);
        // Any LoadingValue other than Loaded keeps the skeleton visible.
        builder.AddComponentParameter(8, "LoadedExpression", checkoutState.LoadingValue == LoadingValue.Loaded);
        builder.AddAttribute(9, "LoadedContent", (RenderFragment)BuildPaymentElements);
        // The sequence numbers continue across the helper builders (10–16 in BuildPaymentElements,
        // 18–28 in the skeleton), so each frame keeps a distinct number for diffing.
        builder.AddAttribute(17, "LoadingContent", (RenderFragment)BuildPaymentSkeleton);
        builder.CloseComponent();

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "flex justify-between font-semibold flex-grow mt-8");
        builder.AddMarkupContent(32, "<div>Total</div>");
        builder.OpenElement(33, "div");
        // The cents value is converted to a display amount using the currency held in
        // IndividualState.
        builder.AddContent(34, CurrencyHelpers.GetAmountInDollars(
            ExpertReviewCheckoutState.Value.ExpertReviewPriceInCents,
            IndividualState.Value.FiatCurrency.Value));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<CheckoutButton>(36);
        builder.AddComponentParameter(37, "Class", "mt-4");
        builder.AddComponentParameter(38, "CheckoutState", checkoutState);
        builder.AddComponentParameter(39, "SubmitButtonText", "Buy Now");
        builder.AddComponentParameter(40, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmPurchase));
        builder.AddComponentParameter(41, "FormId", FormId);
        builder.CloseComponent();
    }

    private void BuildPaymentElements(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PaymentElements>(10);
        // The cast passes the base checkout state type that PaymentElements declares for its
        // CheckoutState parameter.
        builder.AddComponentParameter(11, nameof(PaymentElements.CheckoutState), (BaseCheckoutState)ExpertReviewCheckoutState.Value);
        builder.AddComponentParameter(12, nameof(PaymentElements.AllowDiscountInput), false);
        // The parent's callback is wrapped again with this component as receiver, so
        // PaymentElements' success invokes the outer handler.
        builder.AddComponentParameter(13, nameof(PaymentElements.OnCompletePaymentSuccess), EventCallback.Factory.Create(this, OnCompletePaymentSuccess));
        builder.AddComponentParameter(14, nameof(PaymentElements.SuccessMessage), "Thank you for purchasing an expert review. Our team will reach out to you shortly.");
        // PaymentElements appends this value to its billing return URL as type=review.
        builder.AddComponentParameter(15, nameof(PaymentElements.Type), "review");
        // Stores the live child instance so that ConfirmPurchase can reach it; it is reassigned
        // whenever the loaded branch renders.
        builder.AddComponentReferenceCapture(16, reference => _paymentElements = (PaymentElements)reference);
        builder.CloseComponent();
    }

    /// <summary>
    /// Mirrors the "Card Details" label of PaymentElements and uses an h-10 rectangle, the same
    /// height as the real card element wrapper.
    /// </summary>
    private static void BuildPaymentSkeleton(RenderTreeBuilder builder)
    {
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "flex flex-col");

        builder.OpenComponent<Label>(20);
        builder.AddComponentParameter(21, "Class", "mb-1.5");
        builder.AddComponentParameter(22, "Size", (Size?)Size.Large);
        builder.AddAttribute(23, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(24, "Card Details")));
        builder.CloseComponent();

        builder.OpenComponent<Skeleton>(26);
        builder.AddComponentParameter(27, "SkeletonType", SkeletonType.Rectangle);
        builder.AddComponentParameter(28, "Height", "h-10");
        builder.CloseComponent();

        builder.CloseElement();
    }
}
