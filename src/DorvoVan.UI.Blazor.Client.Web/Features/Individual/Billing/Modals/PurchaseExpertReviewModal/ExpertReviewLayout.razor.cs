/*
 * Renders the expert review purchase page: an intro heading, three step cards laid over a
 * background image, a testimonial column, an optional checkout column and a FAQ. ShowCheckout
 * reads ExpertReviewEnabled from the injected checkout state on each render. That flag decides
 * whether the payment column exists and how wide the testimonial column is. A successful payment
 * in the embedded ExpertReviewForm is handed up through OnCompletePaymentSuccess to the host,
 * which in ExpertReviewModal is its CloseModal method.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;
using DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.PurchaseExpertReviewModal;

public class ExpertReviewLayout : StatefulComponent
{
    [Inject]
    public required IStateLoader<ExpertReviewCheckoutState> ExpertReviewCheckoutState { get; set; }
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    /// <summary>
    /// Handed on to ExpertReviewForm. If a host leaves it unset, it stays a default EventCallback,
    /// and invoking that does nothing.
    /// </summary>
    [Parameter]
    public EventCallback OnCompletePaymentSuccess { get; set; }

    /// <summary>
    /// Evaluated on every render, so a change in ExpertReviewEnabled shows up only when this
    /// component renders again.
    /// </summary>
    private bool ShowCheckout => ExpertReviewCheckoutState.Value.ExpertReviewEnabled;
    private const string CardClass = "grid grid-cols-1 md:grid-cols-2 gap-x-12 items-center bg-white py-10 md:py-16 px-4 md:px-12";
    private const string CardContentClass = "flex flex-col gap-y-6";
    private const string CardHeaderClass = "text-3xl md:text-4xl text-gray-950 font-medium pt-4";
    private const string CardTextClass = "text-lg md:text-xl !leading-8 text-gray-900 font-normal pb-4";
    private const string CardImageClass = "object-fill mx-auto pb-4";
    /// <summary>
    /// Shared base for the review column. PaymentSectionClass repeats this text with basis-1/2
    /// appended, so an edit here must be copied there to keep the two columns alike.
    /// </summary>
    private const string TwoColumnBaseClass = "flex flex-col bg-white items-center px-4 md:px-16 py-4 md:py-16";
    private string ReviewSectionClass => $"{TwoColumnBaseClass} {ReviewSectionBasis}";
    private const string PaymentSectionClass = "flex flex-col bg-white items-center px-4 md:px-16 py-4 md:py-16 basis-1/2";
    /// <summary>
    /// With checkout shown, each column takes half the row from lg width up; below that they stack.
    /// With checkout hidden, the review column takes the full width, so no empty half is left.
    /// </summary>
    private string ReviewSectionBasis => ShowCheckout ? "basis-1/2" : "basis-full";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col items-center text-center max-w-178");
        builder.OpenElement(2, "h3");
        builder.AddAttribute(3, "class", "font-semibold text-lg text-gray-600 uppercase");
        builder.AddContent(4, "Expert Review Service");
        builder.CloseElement();
        builder.OpenElement(5, "h2");
        builder.AddAttribute(6, "class", "font-medium text-5xl text-gray-950 pt-4.5 pb-3");
        builder.AddContent(7, "Looking For Peace of Mind?");
        builder.CloseElement();
        builder.OpenElement(8, "p");
        builder.AddAttribute(9, "class", "font-normal text-2xl text-gray-900 leading-8 pb-4 md:pb-16");
        builder.AddMarkupContent(10, "Have a DorvoVan expert review your imported data, provide guidance <br class=\"hidden md:block\"> on your account, and make sure you’re doing things right.");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "relative h-full");
        // The card stack below is absolutely positioned and adds no height, so this image alone
        // sets the container's height. The stack is pushed down by top-32, top-52 or top-80
        // depending on screen width.
        builder.AddMarkupContent(13, "<img src=\"/assets/individual/expert_review/expert_background.png\" alt>");
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "absolute inset-x-0 top-32 md:top-52 lg:top-80");
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "flex flex-col gap-y-6 pb-20");

        // The image comes first in the first and third cards and last in the second, so in the
        // two-column md layout the picture alternates sides.
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", CardClass);
        // The number passed is the sequence slot the image region takes in this tree. The values
        // 20, 39 and 42 sit between their neighbours' numbers, and any new call needs its own
        // unused slot.
        AddCardImage(builder, 20, "/assets/individual/expert_review/faith.png");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", CardContentClass);
        builder.OpenElement(23, "h3");
        builder.AddAttribute(24, "class", CardHeaderClass);
        builder.AddMarkupContent(25, "Get Matched With<br class=\"hidden md:block\"> An Expert");
        builder.CloseElement();
        builder.OpenElement(26, "p");
        builder.AddAttribute(27, "class", CardTextClass);
        builder.AddContent(28, "After purchasing your expert review, you will be matched with a DorvoVan Expert who will work directly with you on a comprehensive review of your account. ");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", CardClass);
        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", CardContentClass);
        builder.OpenElement(33, "h3");
        builder.AddAttribute(34, "class", CardHeaderClass);
        builder.AddContent(35, "Complete Our Account Questionnaire");
        builder.CloseElement();
        builder.OpenElement(36, "p");
        builder.AddAttribute(37, "class", CardTextClass);
        builder.AddContent(38, "Fill out a brief questionnaire to give our team the context we need to understand your cryptocurrency investing history and provide proper guidance on your account. ");
        builder.CloseElement();
        builder.CloseElement();
        AddCardImage(builder, 39, "/assets/individual/expert_review/questionnaire.svg");
        builder.CloseElement();

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", CardClass);
        AddCardImage(builder, 42, "/assets/individual/expert_review/review_export.svg");
        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", CardContentClass);
        builder.OpenElement(45, "h3");
        builder.AddAttribute(46, "class", CardHeaderClass);
        builder.AddMarkupContent(47, "Receive Your Expert<br class=\"hidden md:block\"> Review Report");
        builder.CloseElement();
        builder.OpenElement(48, "p");
        builder.AddAttribute(49, "class", CardTextClass);
        builder.AddContent(50, "Get a full report detailing any warnings, issues, or data discrepancies discovered within your account and the steps you can take to fix them. ");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(51, "div");
        builder.AddAttribute(52, "class", "flex flex-col lg:flex-row gap-6 items-stretch");
        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", ReviewSectionClass);
        builder.OpenComponent<TrustpilotShowcase>(55);
        builder.AddComponentParameter(56, "TextLinkClass", "text-xl pt-4 pb-8");
        builder.CloseComponent();
        builder.AddMarkupContent(57, "<p class=\"text-xl md:text-2xl !leading-8 font-normal text-gray-950 text-center\">“I had a bunch of warnings and gaps in my cryptocurrency transaction data that I spent hours trying to figure out. The Expert Review team helped me quickly identify where these issues were stemming from and how I could fix them so my final numbers were accurate. I’m finally done with everything. <span class=\"font-bold\">THANK YOU!</span>”</p>\n<img src=\"/assets/individual/expert_review/customer.png\" alt class=\"pt-8 pb-4\">");
        builder.AddMarkupContent(58, "<div class=\"text-xl font-semibold text-gray-900\">Jordan P.</div>");
        builder.CloseElement();
        // Frames 59 to 63 exist only while ShowCheckout is true; when the flag flips, the diff
        // inserts or removes them by sequence number.
        if (ShowCheckout)
        {
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", PaymentSectionClass);
            builder.AddMarkupContent(61, "<h3 class=\"text-[2rem] leading-[2.6rem] text-gray-950 font-medium text-center\">\n    Leave it to the pros -<br>\n    <span class=\"text-primary-400\">Get Started With Your Expert Review Now</span></h3>");
            builder.OpenComponent<ExpertReviewForm>(62);
            // Wraps the host's callback for the form, so when the form invokes it after a payment
            // the host's handler runs.
            builder.AddComponentParameter(63, "OnCompletePaymentSuccess", EventCallback.Factory.Create(this, OnCompletePaymentSuccess));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<ExpertReviewFAQ>(64);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion gives the image frames their own sequence space, so the inner numbers 0 to 3
    /// cannot clash with the caller's, however many times this is called. The region itself sits at
    /// the caller's sequence number.
    /// </summary>
    private static void AddCardImage(RenderTreeBuilder builder, int sequence, string source)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "img");
        builder.AddAttribute(1, "class", CardImageClass);
        builder.AddAttribute(2, "src", source);
        // The name-only overload emits alt with no text, matching the bare alt on the markup
        // images.
        builder.AddAttribute(3, "alt");
        builder.CloseElement();
        builder.CloseRegion();
    }
}
