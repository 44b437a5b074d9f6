/*
 * Hosts a card payment form driven by a JavaScript Checkout object through JS interop. After the
 * first render it passes that script a DotNetObjectReference to itself, the card element id, the
 * names of its JSInvokable handlers, and the checkout's payment intent id and secret. The script
 * then calls back with card validation changes, which are dispatched to the Stripe store and read
 * back as ErrorMessage. It also reports focus and blur, which only change local styling, and the
 * final payment success or failure. ConfirmPurchase, called by a parent, dispatches a start action
 * and asks the script to confirm. On success it dispatches a completion request and awaits its
 * result before showing a snackbar or a fulfilment modal. An optional discount code input is bound
 * two-way through DiscountCode and DiscountCodeChanged.
 */
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Extensions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.CompletePayment;
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Actions.SetStripeValidation;
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Models;
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System.Net.Http;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public class PaymentElements : StatefulComponent
{
    [Inject]
    public required IJSRuntime JSRuntime { get; set; }

    [Inject]
    public required IAppConfig Config { get; set; }

    [Inject]
    public required IModalService ModalService { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required NavigationManager NavigationManager { get; set; }

    [Inject]
    public required IState<StripeIntegrationState> StripeIntegrationState { get; set; }

    [Parameter]
    public required BaseCheckoutState CheckoutState { get; set; }

    [Parameter]
    public string DiscountCode { get; set; }

    [Parameter]
    public EventCallback<string> DiscountCodeChanged { get; set; }

    [Parameter]
    public bool AllowDiscountInput { get; set; }

    [Parameter]
    public EventCallback OnApplyDiscountCode { get; set; }

    [Parameter]
    public EventCallback OnCompletePaymentSuccess { get; set; }

    [Parameter]
    public string SuccessMessage { get; set; } = "Thank you for your purchase.";

    [Parameter]
    public string Type { get; set; } = "report";

    /// <summary>
    /// Created in InitializeStripe and disposed in DisposeAsyncCore; it stays null if
    /// initialization never ran.
    /// </summary>
    private DotNetObjectReference<PaymentElements> _checkoutFormObjRef;
    private const string CardElementId = "checkout-card-element";
    private const string CheckoutJsClassName = "Checkout";

    /// <summary>
    /// A validation error message from the store takes precedence; the initialization error appears
    /// only when there is no validation message.
    /// </summary>
    private string ErrorMessage => StripeIntegrationState.Value.StripeValidationResult?.Error?.Message
           ?? _stripeInitializationErrorMessage;
    private string _stripeInitializationErrorMessage;

    private bool _cardDetailsFocused;

    private bool _discountCodeInputIsVisible;
    /// <summary>
    /// Apply is disabled whenever the checkout state is anything other than Loaded.
    /// </summary>
    private bool ApplyButtonDisabled => CheckoutState.LoadingValue != LoadingValue.Loaded;

    private string CardDetailsWrapperClass =>
        CardDetailsFocusClass + " border rounded h-10 px-3.5 py-3 border-gray-200/75 hover:border-gray-300/75 transition duration-200";

    /// <summary>
    /// When unfocused this yields null, so the wrapper class starts with a leading space and
    /// contains only the base styling.
    /// </summary>
    private string CardDetailsFocusClass =>
        _cardDetailsFocused ? "border-primary-400/50 ring-2 ring-primary-300" : null;

    private static string ValidationMessageClass => "mt-1.5 text-danger-300 text-sm flex flex-row items-center";

    private static string DiscountCodeLinkClass => "flex items-center text-base font-semibold mt-4 space-x-1.5";

    private void ShowDiscountCode()
    {
        // This only ever switches the input on; nothing in this component hides it again.
        _discountCodeInputIsVisible = true;
    }

    private void ApplyDiscountCode()
    {
        // Clicks are ignored while the checkout is not loaded. A null, empty or whitespace-only
        // code shows an error snackbar instead of calling the parent, and the parent callback's
        // Task is not awaited.
        if (ApplyButtonDisabled) return;

        if (!string.IsNullOrWhiteSpace(DiscountCode))
        {
            OnApplyDiscountCode.InvokeAsync();
            return;
        }

        SnackbarService.Add("Please provide valid discount code", DisplayType.Error, autoRemove: true);
    }

    [JSInvokable]
    public void HandleCardDetailsChange(StripeValidation stripeValidation)
    {
        // The validation result goes to the store rather than local state; the re-render that
        // shows ErrorMessage depends on the store update reaching this stateful component.
        Dispatcher.Dispatch(new SetStripeValidationAction { StripeValidation = stripeValidation });
    }

    [JSInvokable]
    public void HandleCardDetailsFocus(FocusEventArgs eventArgs)
    {
        // These handlers are invoked from JavaScript, not through Blazor's event callbacks, so
        // StateHasChanged is called to re-render the focus ring.
        _cardDetailsFocused = true;
        StateHasChanged();
    }

    [JSInvokable]
    public void HandleCardDetailsBlur(EventArgs eventArgs)
    {
        _cardDetailsFocused = false;
        StateHasChanged();
    }

    [JSInvokable]
    public async Task HandlePaymentSuccess()
    {
        // Completion is keyed by the invoice and payment intent ids that are already in
        // CheckoutState.
        var request = new CompletePaymentActionRequest
        {
            InvoiceId = CheckoutState.InvoiceId,
            PaymentIntentId = CheckoutState.PaymentIntentId
        };

        Dispatcher.Dispatch(request);

        // The dispatcher returns before the request is processed; awaiting Result.Task waits for
        // the bool that something handling the action sets.
        var result = await request.Result.Task;

        HandleCompletePaymentResult(result);
    }

    [JSInvokable]
    public void HandlePaymentFailed(string error)
    {
        // Dispatched so the store can leave its in-progress state after the start action from
        // ConfirmPurchase.
        Dispatcher.Dispatch(new CompletePaymentFailedAction());

        // A null or empty error falls back to a generic message, and the message is shown as Info
        // rather than Error.
        var errorMessage = string.IsNullOrEmpty(error) ? "An error has occurred. Your credit card has not been charged." : error;
        SnackbarService.Add(errorMessage, DisplayType.Info, autoRemove: true);
    }

    public async Task ConfirmPurchase()
    {
        // The start action is dispatched before calling the script. If the interop call throws,
        // the error is logged and HandlePaymentFailed(null) dispatches the failed action and shows
        // the generic message.
        Dispatcher.Dispatch(new CompletePaymentStartAction());

        try
        {
            await JSRuntime.InvokeVoidAsync($"{CheckoutJsClassName}.confirmPurchase");
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Exception");
            HandlePaymentFailed(null);
        }
    }

    private void HandleCompletePaymentResult(bool isSuccess)
    {
        // HandlePaymentSuccess only reaches this point after the provider reports success, so
        // false means post-payment completion failed rather than the charge.
        if (isSuccess)
        {
            SnackbarService.Add(SuccessMessage, DisplayType.Success, autoRemove: true);
            // The parent callback is fired without being awaited.
            OnCompletePaymentSuccess.InvokeAsync();
        }
        else
        {
            const string title = "Purchase fulfilment";
            const string message = "The payment was successful, however something went wrong. Please contact support if you encounter any issues with the purchased products.";
            const string confirmButtonLabel = "Accept";
            var parameters =
                new ConfirmationParameters(title, message, confirmButtonLabel, DisplayType.Success);
            // The close button is hidden so the user has to acknowledge the message through the
            // Accept button; the modal's bool result is not used.
            var options = new ModalOptions { HideCloseButton = true };

            ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(parameters, options);
        }
    }

    private async Task InitializeStripe()
    {
        try
        {
            // The reference must exist before the call because the script uses it to invoke the
            // handlers named by nameof, which keeps the names in step with the methods.
            _checkoutFormObjRef = DotNetObjectReference.Create(this);
            // The final argument is a return URL built as BaseUri + "/individual/billing?type=" +
            // Type; with Type "review" it ends in "/individual/billing?type=review".
            await JSRuntime.InvokeVoidAsync(
                $"{CheckoutJsClassName}.initialize",
                Config.StripePublicKey,
                CardElementId,
                _checkoutFormObjRef,
                nameof(HandleCardDetailsChange),
                nameof(HandleCardDetailsFocus),
                nameof(HandleCardDetailsBlur),
                nameof(HandlePaymentSuccess),
                nameof(HandlePaymentFailed),
                CheckoutState.PaymentIntentId,
                CheckoutState.PaymentIntentSecret,
                $"{NavigationManager.BaseUri}/individual/billing?type={Type}");
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Exception");

            // This message surfaces through ErrorMessage. StateHasChanged is needed because this
            // runs after rendering, and nothing else would trigger a new render.
            _stripeInitializationErrorMessage = "Unable to connect to payment provider. Please reload the page.";
            StateHasChanged();
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // Running only on the first render means the card element div is already in the DOM for
        // the script to mount into, and Stripe is initialized just once.
        if (firstRender)
        {
            await InitializeStripe();
        }
    }

    protected override async ValueTask DisposeAsyncCore(bool disposing)
    {
        try
        {
            // Only JSException is caught here; the finally block still releases the object
            // reference whether or not the dispose call succeeds.
            await JSRuntime.InvokeVoidAsync($"{CheckoutJsClassName}.dispose");
        }
        catch (JSException e)
        {
            Logger.LogError(e, "Checkout dispose Error");
        }
        finally
        {
            _checkoutFormObjRef?.Dispose();
        }

        await base.DisposeAsyncCore(disposing);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Label>(0);
        builder.AddComponentParameter(1, "Class", "mb-1.5");
        builder.AddComponentParameter(2, "Size", (Size?)Size.Large);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(4, "Card Details")));
        builder.CloseComponent();

        // This div has no child content in the render tree; it is the mount target identified by
        // CardElementId. The tabindex attribute makes it focusable.
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "id", CardElementId);
        builder.AddAttribute(8, "tabindex", "0");
        builder.AddAttribute(9, "class", CardDetailsWrapperClass);
        builder.CloseElement();

        // Shown whenever either a validation error or an initialization error is present.
        if (!string.IsNullOrEmpty(ErrorMessage))
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", ValidationMessageClass);
            builder.OpenComponent<Icon>(12);
            builder.AddComponentParameter(13, "Type", IconType.ExclamationCircle);
            builder.AddComponentParameter(14, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(15, "Class", "mr-1");
            builder.CloseComponent();
            builder.AddContent(17, ErrorMessage);
            builder.CloseElement();
        }

        // Everything after this point is the discount UI; ExpertReviewForm passes false, so its
        // form ends here.
        if (!AllowDiscountInput) return;

        // A link is shown until it is clicked; after that the input with its Apply button replaces
        // it.
        if (!_discountCodeInputIsVisible)
        {
            builder.OpenComponent<TextLink>(18);
            builder.AddComponentParameter(19, "Class", DiscountCodeLinkClass);
            builder.AddComponentParameter(20, "Underline", Underline.Hover);
            builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowDiscountCode));
            builder.AddAttribute(22, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<Icon>(23);
                content.AddComponentParameter(24, "Type", IconType.Tag);
                content.AddComponentParameter(25, "Size", (Size?)Size.Small);
                content.CloseComponent();
                content.AddMarkupContent(27, "<span>Discount Code</span>");
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<Input>(28);
            builder.AddComponentParameter(29, "Label", "Discount Code");
            builder.AddComponentParameter(30, "LabelIcon", (IconType?)IconType.Tag);
            builder.AddComponentParameter(31, "Icon", (IconType?)IconType.Tag);
            builder.AddComponentParameter(32, "Placeholder", "Discount code");
            builder.AddComponentParameter(33, "OuterClass", "mb-0 mt-5.5");
            builder.AddComponentParameter(34, "Disabled", false);
            builder.AddComponentParameter(35, "ButtonText", "Apply");
            builder.AddComponentParameter(36, "ButtonOnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ApplyDiscountCode));
            builder.AddComponentParameter(37, "Size", (Size?)Size.Large);
            builder.AddComponentParameter(38, "Value", DiscountCode);
            // Typed changes are forwarded to the parent only, so DiscountCode updates when the
            // parent passes the new value back in.
            builder.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create(this, DiscountCodeChanged));
            // ValueExpression gives the Input component an expression identifying the bound
            // DiscountCode property.
            builder.AddComponentParameter(40, "ValueExpression", (Expression<Func<string>>)(() => DiscountCode));
            builder.CloseComponent();
        }
    }
}
