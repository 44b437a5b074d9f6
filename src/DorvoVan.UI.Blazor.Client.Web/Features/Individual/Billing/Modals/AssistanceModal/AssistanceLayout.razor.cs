/*
 * Renders the body of the crypto tax services offer. It has a heading, three service cards that
 * sit in one row from the md breakpoint up, a do-it-yourself banner linking to the pricing page,
 * and an FAQ section. Each card's Learn More button runs a handler that closes the open modal with
 * a false result. Once that close completes, the handler opens the matching full-screen modal. The
 * markup is fixed, and the only dependency is the injected modal service.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.DoneForYouModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.PurchaseExpertReviewModal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.AssistanceModal;

public class AssistanceLayout : StatefulComponent
{
    /// <summary>
    /// Tailwind class strings shared by the cards. Changing one restyles every element that uses
    /// it. The third card's header spells out its own variant of the header class instead of using
    /// CardHeaderClass.
    /// </summary>
    private const string CardClass = "basis-1/2 p-6 border border-gray-200 rounded-lg relative";
    private const string CardHeaderClass = "text-[1.25rem] leading-none  text-gray-950 font-medium";
    /// <summary>
    /// Used for the price lines and, on the third card, for the quote prompt.
    /// </summary>
    private const string CardSubHeaderClass = "text-[1.5rem] leading-none text-primary-400 font-medium pt-4";
    private const string CardTextClass = "text-lg text-gray-900 font-normal leading-6 pt-5 pb-8";

    /// <summary>
    /// Used only by the three handlers, each of which closes the current modal before showing the
    /// next.
    /// </summary>
    [Inject]
    public required IModalService ModalService { get; set; }

    /// <summary>
    /// Handler for the Expert Review card. Because it returns a Task, the EventCallback awaits it
    /// before rerendering this component.
    /// </summary>
    private async Task OpenExpertReviewModal()
    {
        // The current modal is closed and awaited before the next modal is requested.
        // The result passed is false, as when the user dismisses it.
        await ModalService.Close(false);
        // Show is called only after the old modal's close has finished, so that close cannot
        // act on the new modal.
        ModalService.Show<ExpertReviewModal, bool>(DefaultOptions.FullScreen);
    }

    /// <summary>
    /// Same close-then-show sequence, opening the Done for You modal. The type is written qualified
    /// because the name DoneForYouModal alone resolves to its namespace.
    /// </summary>
    private async Task OpenDoneForYouModal()
    {
        await ModalService.Close(false);
        ModalService.Show<DoneForYouModal.DoneForYouModal, bool>(DefaultOptions.FullScreen);
    }

    /// <summary>
    /// Same sequence for the tax return modal. TaxReturnModal is reached as a sibling namespace
    /// under Modals, so no using directive is needed for the qualified name.
    /// </summary>
    private async Task OpenTaxReturnModal()
    {
        await ModalService.Close(false);
        ModalService.Show<TaxReturnModal.TaxReturnModal, bool>(DefaultOptions.FullScreen);
    }

    /// <summary>
    /// Sequence numbers are assigned by hand, and Blazor diffs renders by them. Each number must
    /// stay unique and increase in source order, so inserting a frame means renumbering every frame
    /// after it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col items-center text-center max-w-178");
        builder.OpenElement(2, "h2");
        builder.AddAttribute(3, "class", "font-medium text-5xl text-gray-950 pt-4.5 pb-3");
        builder.AddContent(4, "Crypto Tax Services");
        builder.CloseElement();
        builder.AddMarkupContent(5, "\n    ");
        builder.OpenElement(6, "p");
        builder.AddAttribute(7, "class", "font-normal text-2xl text-gray-900 leading-8 pb-4 md:pb-16");
        // Raw markup, so the curly quotes and text are emitted without encoding.
        builder.AddMarkupContent(8, "Looking for 1:1 assistance or expertise in getting your crypto taxes done? DorvoVan offers services for those that don’t want to “DIY”.");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(9, "\n\n");

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "flex flex-col gap-y-8 top-12 md:top-16 max-w-[1026px] pb-12 md:pb-20");
        builder.OpenElement(12, "div");
        // Cards stack vertically on narrow screens and sit in one row from md up. items-stretch
        // keeps the cards in that row at equal height.
        builder.AddAttribute(13, "class", "flex flex-col md:flex-row gap-8 items-stretch");

        // Expert Review card. CardClass makes the card relative, which lets the absolutely
        // positioned image added at its end sit in the card's top-right corner.
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", CardClass);
        builder.OpenElement(16, "h3");
        builder.AddAttribute(17, "class", CardHeaderClass);
        builder.AddContent(18, "Expert Review");
        builder.CloseElement();
        builder.AddMarkupContent(19, "\n            ");
        builder.OpenElement(20, "p");
        builder.AddAttribute(21, "class", CardSubHeaderClass);
        builder.AddContent(22, "$499");
        builder.CloseElement();
        builder.AddMarkupContent(23, "\n            ");
        builder.OpenElement(24, "p");
        builder.AddAttribute(25, "class", CardTextClass);
        builder.AddMarkupContent(26, "Have a DorvoVan expert review your imported data, provide guidance on your account, and make sure you’re doing things right.");
        builder.CloseElement();
        builder.AddMarkupContent(27, "\n            ");
        builder.OpenComponent<Button>(28);
        builder.AddComponentParameter(29, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(30, "Size", (Size?)Size.Large);
        // The factory binds the async handler with this component as receiver, so the click's
        // rerender targets this component.
        builder.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenExpertReviewModal));
        builder.AddAttribute(32, "ChildContent", (RenderFragment)(content => content.AddContent(33, "Learn More")));
        builder.CloseComponent();
        // Emitted as raw markup rather than diffed attribute by attribute. Its top-6 and right-6
        // offsets differ from the top-0 and right-0 offsets of the other two cards' images.
        builder.AddMarkupContent(34, "\n            <img class=\"absolute top-6 right-6 w-24\" src=\"/assets/individual/assistance/expert_review.svg\" alt>");
        builder.CloseElement();
        builder.AddMarkupContent(35, "\n\n        \n        ");

        // Done for You card, built the same way as the first with the shared classes. Its text
        // goes through AddContent and is HTML-encoded.
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", CardClass);
        builder.OpenElement(38, "h3");
        builder.AddAttribute(39, "class", CardHeaderClass);
        builder.AddContent(40, "Done for You");
        builder.CloseElement();
        builder.AddMarkupContent(41, "\n            ");
        builder.OpenElement(42, "p");
        builder.AddAttribute(43, "class", CardSubHeaderClass);
        builder.AddContent(44, "$300/hr");
        builder.CloseElement();
        builder.AddMarkupContent(45, "\n            ");
        builder.OpenElement(46, "p");
        builder.AddAttribute(47, "class", CardTextClass);
        builder.AddContent(48, "Work 1-on-1 with a dedicated DorvoVan expert who will import your data, classify your transactions, and provide you with finalized tax reports.");
        builder.CloseElement();
        builder.AddMarkupContent(49, "\n            ");
        builder.OpenComponent<Button>(50);
        builder.AddComponentParameter(51, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(52, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(53, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenDoneForYouModal));
        builder.AddAttribute(54, "ChildContent", (RenderFragment)(content => content.AddContent(55, "Learn More")));
        builder.CloseComponent();
        builder.AddMarkupContent(56, "\n            <img class=\"absolute top-0 right-0 w-24\" src=\"/assets/individual/assistance/done_for_you.svg\" alt>");
        builder.CloseElement();
        builder.AddMarkupContent(57, "\n\n        \n        ");

        // Tax Return Prep card. It has no fixed price, so its sub-header slot shows a quote prompt
        // instead.
        builder.OpenElement(58, "div");
        builder.AddAttribute(59, "class", CardClass);
        builder.OpenElement(60, "h3");
        // CardHeaderClass plus flex settings, which keep the US ONLY badge on one line beside the
        // title.
        builder.AddAttribute(61, "class", "text-[1.25rem] leading-none  text-gray-950 font-medium flex flex-row gap-1");
        builder.AddMarkupContent(62, "\n                Tax Return Prep\n                ");
        builder.AddMarkupContent(63, "<div class=\"flex items-center px-1 leading-none text-sm text-white bg-primary-400 rounded-full\">US ONLY</div>");
        builder.CloseElement();
        builder.AddMarkupContent(64, "\n            ");
        builder.OpenElement(65, "p");
        builder.AddAttribute(66, "class", CardSubHeaderClass);
        builder.AddContent(67, "Request quote");
        builder.CloseElement();
        builder.AddMarkupContent(68, "\n            ");
        builder.OpenElement(69, "p");
        builder.AddAttribute(70, "class", CardTextClass);
        builder.AddContent(71, "Work 1-on-1 with a dedicated DorvoVan expert who will import your data, classify your transactions, and provide you with finalized tax reports.");
        builder.CloseElement();
        builder.AddMarkupContent(72, "\n            ");
        builder.OpenComponent<Button>(73);
        builder.AddComponentParameter(74, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(75, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(76, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenTaxReturnModal));
        builder.AddAttribute(77, "ChildContent", (RenderFragment)(content => content.AddContent(78, "Learn More")));
        builder.CloseComponent();
        builder.AddMarkupContent(79, "\n            <img class=\"absolute top-0 right-0 w-24\" src=\"/assets/individual/tax_return/tax_return_logo.svg\" alt>");
        builder.CloseElement();
        // Closes the row of three cards. The banner that follows is that row's sibling inside the
        // outer wrapper.
        builder.CloseElement();
        builder.AddMarkupContent(80, "\n    \n    ");

        // Do-it-yourself banner, with text on the left and an illustration on the right that is
        // hidden below md.
        builder.OpenElement(81, "div");
        builder.AddAttribute(82, "class", "flex justify-between h-36 md:h-44 border border-gray-200 rounded-lg");
        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class", "flex flex-col p-8 md:p-14");
        builder.OpenElement(85, "h3");
        builder.AddAttribute(86, "class", CardHeaderClass);
        builder.AddContent(87, "Looking for do-it-yourself options?");
        builder.CloseElement();
        builder.AddMarkupContent(88, "\n            ");
        // The link opens in a new tab, so this page and the open modal stay as they are.
        builder.AddMarkupContent(89, "<a href=\"https://dorvovan.example/pricing\" target=\"_blank\" class=\" text-primary-400 pt-6\">Check Out Our Tax Report Plans</a>");
        builder.CloseElement();
        builder.AddMarkupContent(90, "\n        <img class=\"hidden md:flex object-fill\" src=\"/assets/individual/assistance/tax_report_plans.svg\" alt>");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(91, "\n\n\n");

        // The FAQ comes after the outer wrapper closes, as a top-level sibling in this component's
        // output.
        builder.OpenComponent<AssistanceFAQ>(92);
        builder.CloseComponent();
    }
}
