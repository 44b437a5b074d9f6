/*
 * Renders the checkout's full-width primary submit button, followed by a lock icon and a note that
 * card data is processed through Stripe. Disabled and the button label are recomputed on each
 * render from the injected StripeIntegrationState and the CheckoutState parameter. While a payment
 * submission is loading, the label becomes "Processing Payment" with a spinning icon. Clicks go to
 * the parent's OnClick callback, and FormId is handed to the button's Form parameter.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Icon = DorvoVan.UI.Blazor.Components.Common.Icon.Icon;
using Button = DorvoVan.UI.Blazor.Components.Common.Buttons.Button;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Features.Individual.Checkout.Stripe.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public class CheckoutButton : StatefulComponent 
{
    [Inject]
    public required IState<StripeIntegrationState> StripeIntegrationState { get; set; }
    
    [Parameter] 
    public required BaseCheckoutState CheckoutState { get; set; }
    [Parameter] 
    public string SubmitButtonText { get; set; } = "Purchase Report";

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }
        
    [Parameter]
    public string? FormId { get; set; }

    [Parameter]
    public string? Class { get; set; }

    /// <summary>
    /// True if any one check fails. For example, valid card details and a Loaded checkout still
    /// give true while SubmitPaymentLoadingValue is Loading, which blocks a second submission.
    /// </summary>
    private bool Disabled => !StripeIntegrationState.Value.CardDetailsValid || 
                             CheckoutState.LoadingValue != LoadingValue.Loaded ||
                             StripeIntegrationState.Value.SubmitPaymentLoadingValue == LoadingValue.Loading;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers are fixed literals that Blazor uses to diff one render against the
        // next. Each must stay tied to its source position, so adding or moving a frame means new
        // unique numbers rather than renumbering the rest.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Class);
        builder.OpenComponent<Button>(2);
        builder.AddComponentParameter(3, "FullWidth", true);
        builder.AddComponentParameter(4, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(5, "ButtonType", ButtonType.Submit);
        builder.AddComponentParameter(6, "Disabled", Disabled);
        // Forwards the parent's OnClick, with this component as the callback's receiver.
        builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddComponentParameter(8, "Form", FormId);
        builder.AddComponentParameter(9, "Size", (Size?)Size.Large);
        // The label is chosen when the fragment runs, so it follows the current payment loading
        // value on each render.
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
        {
            if (StripeIntegrationState.Value.SubmitPaymentLoadingValue == LoadingValue.Loading)
            {
                content.OpenElement(11, "span");
                content.AddContent(12, "Processing Payment ");
                content.OpenComponent<Icon>(13);
                content.AddComponentParameter(14, "Type", IconType.Spinner);
                content.AddComponentParameter(15, "Size", (Size?)Size.Small);
                content.AddComponentParameter(16, "Spin", true);
                content.AddComponentParameter(17, "Fill", Fill.Solid);
                content.AddComponentParameter(18, "Class", "text-gray-700 ml-2");
                content.CloseComponent();
                content.CloseElement();
                // The early return keeps the normal label from also being rendered next to the
                // spinner text.
                return;
            }

            content.OpenElement(19, "span");
            content.AddContent(20, SubmitButtonText);
            content.CloseElement();
        }));
        builder.CloseComponent();
        // Whitespace only, kept as it stood in the markup between the button and the security
        // note.
        builder.AddMarkupContent(21, "\n\n    ");
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "flex flex-row pt-5 pb-6");
        builder.OpenElement(24, "p");
        builder.AddAttribute(25, "class", "text-base pr-10 text-gray-700 text-center md:text-left");
        builder.OpenComponent<Icon>(26);
        builder.AddComponentParameter(27, "Type", IconType.Lock);
        builder.AddComponentParameter(28, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(29, "Class", "-mt-1 text-gray-700 pr-1");
        builder.CloseComponent();
        builder.AddMarkupContent(30, "\n            All credit card data is securely processed through our partner Stripe.\n        ");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
