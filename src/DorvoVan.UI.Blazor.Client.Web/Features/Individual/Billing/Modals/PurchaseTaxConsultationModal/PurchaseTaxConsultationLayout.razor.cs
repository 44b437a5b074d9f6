/*
 * Renders the body of the tax consultation modal: a centred heading block, then a background image
 * with a column of cards laid over it, then a card inviting professionals to get in touch. There
 * is one card per entry in the professionals list. The list, the class constants and the invite
 * link are declared in the other part of this partial class, and this method only reads them. Each
 * card has an image column and a text column. The text column holds the name, the company, an
 * optional profile icon link, the biography paragraphs and a button linked to that entry's
 * PaymentUrl.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.PurchaseTaxConsultationModal;

public partial class PurchaseTaxConsultationLayout
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // This div holds only the three heading elements and closes before the image container
        // opens, so its max-width does not constrain the cards.
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "flex flex-col items-center text-center max-w-178");
        __builder.OpenElement(2, "h3");
        __builder.AddAttribute(3, "class", "font-semibold text-lg text-gray-600 uppercase");
        __builder.AddContent(4, "Tax Consultation");
        __builder.CloseElement();
        __builder.AddMarkupContent(5, "\n    ");
        __builder.OpenElement(6, "h2");
        __builder.AddAttribute(7, "class", "font-medium text-5xl text-gray-950 pt-4.5 pb-3");
        __builder.AddContent(8, "Consult with a Crypto Tax Pro");
        __builder.CloseElement();
        __builder.AddMarkupContent(9, "\n    ");
        __builder.OpenElement(10, "p");
        __builder.AddAttribute(11, "class", "font-normal text-2xl text-gray-900 leading-8 pb-4 md:pb-16 md:px-6.5");
        __builder.AddContent(12, "Have a tax question or looking for help with your full return? Book an initial consultation with one of the tax professionals in our referral network.");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(13, "\n");
        // The relative container anchors the absolutely placed card column below it, so the cards
        // overlay the background image instead of following it in the flow.
        __builder.OpenElement(14, "div");
        __builder.AddAttribute(15, "class", "relative");
        __builder.AddMarkupContent(16, "<img class=\"md:px-24\" src=\"/assets/individual/tax_consultation/background.svg\" alt>\n\n    ");
        __builder.OpenElement(17, "div");
        // The top offset, larger on medium screens, sets where the card stack starts over the
        // image. inset-x-0 stretches the stack to the container's full width.
        __builder.AddAttribute(18, "class", "absolute inset-x-0 top-54 md:top-96");
        __builder.OpenElement(19, "div");
        __builder.AddAttribute(20, "class", "flex flex-col gap-y-6 pb-20");
        // Cards render in list order. The fixed sequence numbers 21 through 60 repeat on each
        // pass, so cards are matched to the previous render by position.
        foreach (var professional in _professionals)
        {
            __builder.OpenElement(21, "div");
            // CardClass is one column on small screens and two columns from medium up, so the
            // photo stacks above the text on narrow layouts.
            __builder.AddAttribute(22, "class", CardClass);
            __builder.OpenElement(23, "div");
            __builder.AddAttribute(24, "class", CardContentClass);
            __builder.OpenElement(25, "img");
            __builder.AddAttribute(26, "class", CardImageClass);
            __builder.AddAttribute(27, "src", professional.Image);
            // The single-argument overload adds a true-valued boolean attribute, so alt appears
            // with no text, like the bare alt in the background image markup.
            __builder.AddAttribute(28, "alt");
            __builder.CloseElement();
            // Closes the image column. The text column that follows is its sibling inside the same
            // card grid.
            __builder.CloseElement();
            __builder.AddMarkupContent(29, "\n                    ");
            __builder.OpenElement(30, "div");
            __builder.AddAttribute(31, "class", CardContentClass);
            __builder.OpenElement(32, "h3");
            __builder.AddAttribute(33, "class", CardHeaderClass);
            __builder.AddContent(34, professional.Name);
            __builder.CloseElement();
            __builder.AddMarkupContent(35, "\n                        ");
            __builder.OpenElement(36, "div");
            __builder.AddAttribute(37, "class", CardSubheaderClass);
            __builder.AddContent(38, professional.Company);
            // The icon link appears only when LinkedInUrl is neither null nor empty. CryptoPro
            // defaults it to an empty string, so an entry that never sets it shows only the
            // company name.
            if (!string.IsNullOrEmpty(professional.LinkedInUrl))
            {
                __builder.OpenComponent<IconButton>(39);
                __builder.AddComponentParameter(40, "Class", (object)"ml-4.5");
                __builder.AddComponentParameter(41, "Icon", (object)IconType.CircleLinkedInOriginal);
                __builder.AddComponentParameter(42, "Size", (object)Size.Small);
                __builder.AddComponentParameter(43, "Link", (object)professional.LinkedInUrl);
                __builder.AddComponentParameter(44, "DisplayType", (object)DisplayType.OutlineSecondary);
                __builder.AddComponentParameter(45, "DisableBackground", (object)true);
                __builder.CloseComponent();
            }

            // Closes the subheader div, which holds the company text and, when present, the icon
            // inline beside it.
            __builder.CloseElement();
            __builder.AddMarkupContent(46, "\n                        ");
            __builder.OpenElement(47, "div");
            // Each string in Text becomes its own paragraph, encoded as plain text. An empty list
            // leaves an empty div.
            foreach (var paragraph in professional.Text)
            {
                __builder.OpenElement(48, "p");
                __builder.AddAttribute(49, "class", CardTextClass);
                __builder.AddContent(50, paragraph);
                __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.AddMarkupContent(51, "\n                        ");
            __builder.OpenElement(52, "div");
            __builder.OpenComponent<Button>(53);
            __builder.AddComponentParameter(54, "DisplayType", (object)DisplayType.PrimaryPurple);
            __builder.AddComponentParameter(55, "Size", (object)Size.Small);
            __builder.AddComponentParameter(56, "Target", (object)Target.None);
            // Each card's button points at its own entry's PaymentUrl, so every professional added
            // to the list needs a link of its own.
            __builder.AddComponentParameter(57, "Link", (object)professional.PaymentUrl);
            __builder.AddComponentParameter(58, "Class", (object)"mt-5");
            __builder.AddAttribute(59, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(60, "Book Consultation");
            }));
            __builder.CloseComponent();
            // These three closes end, in order, the button wrapper, the text column and the card.
            // Dropping one would nest the next card inside this one.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // The promotion card renders once, after the loop. It always follows the last professional
        // and still appears when the list is empty.
        __builder.OpenElement(61, "div");
        __builder.AddAttribute(62, "class", PromotionCardClass);
        __builder.OpenElement(63, "h3");
        __builder.AddAttribute(64, "class", CardHeaderClass);
        __builder.AddContent(65, "Join Tax Professional Team");
        __builder.CloseElement();
        __builder.AddMarkupContent(66, "\n                ");
        __builder.AddMarkupContent(67, "<p class=\"text-2xl text-gray-900 font-normal mb-2 max-w-xl mx-auto mt-6 mb-8 leading-8\">Are you a crypto tax professional who wants to join the DorvoVan referral network? Fill out this form to get in touch with our team.</p>\n                ");
        __builder.OpenComponent<Button>(68);
        __builder.AddComponentParameter(69, "DisplayType", (object)DisplayType.PrimaryPurple);
        __builder.AddComponentParameter(70, "Target", (object)Target.None);
        // InviteLink is a constant from the other part of this partial class.
        __builder.AddComponentParameter(71, "Link", (object)InviteLink);
        __builder.AddComponentParameter(72, "Size", (object)Size.Small);
        __builder.AddAttribute(73, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(74, "Get in Touch");
        }));
        __builder.CloseComponent();
        // These four closes unwind the promotion card, the card column, the absolute overlay and
        // the relative container, matching the opens made before the loop.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }

}
