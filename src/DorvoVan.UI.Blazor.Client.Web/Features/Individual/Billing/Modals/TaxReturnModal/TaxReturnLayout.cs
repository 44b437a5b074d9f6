/*
 * Renders the tax return preparation page shown inside the modal. It has a hero block, a
 * background image with an overlay holding three step cards and a list of fit criteria, and an FAQ
 * component. BuildRenderTree writes the whole tree by hand with fixed sequence numbers. It reuses
 * three static RenderFragment helpers: CheckmarkIcon for the round success icon, Card for a
 * two-column step card, and CardImage for a card's picture. Each helper starts its own numbering
 * at zero because every fragment passed to AddContent renders as its own region.
 * TaxReturnBookButton appears in the hero, in each of the three cards and in the fit section, so
 * the page shows five booking buttons.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using IconComponent = DorvoVan.UI.Blazor.Components.Common.Icon.Icon;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.TaxReturnModal;

public class TaxReturnLayout : StatefulComponent
{
    /// <summary>
    /// Utility classes shared by every Card. CardHeaderClass is also used for the "How it Works"
    /// heading, while the first card passes its own header class that adds max-w-xs.
    /// </summary>
    private const string CardClass = "grid grid-cols-1 md:grid-cols-2 gap-x-12 items-center py-16 md:py-32 px-4 md:px-12";
    private const string CardContentClass = "flex flex-col gap-y-6 max-w-112";
    private const string CardHeaderClass = "text-3xl md:text-4xl text-gray-950 font-medium pt-4";
    private const string CardTextClass = "text-lg md:text-xl !leading-8 text-gray-900 font-normal pb-4";
    private const string CardImageClass = "object-fill mx-auto pb-4";
    private const string CheckmarkIconClass = "bg-success-600 border border-success-600 rounded-full text-white flex-shrink-0";

    /// <summary>
    /// These render in array order as the fit list. Adding or removing an entry needs no other
    /// change, since the loop reuses the same sequence numbers for every item.
    /// </summary>
    private readonly string[] _checkmarkItems =
    {
        "US citizens",
        "Individuals with crypto income",
        "Multiple state filings",
        "Business owners",
        "Personal investments and more"
    };

    /// <summary>
    /// Opens and closes elements in strict pairs. The promo div and its absolute overlay stay open
    /// through the How it Works, fit and FAQ sections and close only at the end, so those sections
    /// sit over the background images.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Hero section
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col items-center text-center max-w-178 mb-1 pb-8 md:pb-16");

        builder.OpenElement(2, "h3");
        builder.AddAttribute(3, "class", "font-semibold text-lg text-gray-600 uppercase text-neutral-1200 leading-none");
        builder.AddContent(4, "DorvoVan Tax Return Preparation (US Only)");
        builder.CloseElement();

        builder.OpenElement(5, "h2");
        builder.AddAttribute(6, "class", "font-medium text-5xl text-gray-950 pt-4.5 pb-3 text-neutral-1200");
        // Markup rather than text, so the string goes in as raw HTML and its newline and spaces
        // collapse to ordinary whitespace inside the heading.
        builder.AddMarkupContent(7, "Your Full Tax Return,\n        Handled with Care");
        builder.CloseElement();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "pb-4 font-normal text-2xl text-gray-900 leading-8 text-neutral-1100");
        builder.AddContent(10, "Work 1-on-1 with a DorvoVan tax professional who will handle filing your full tax return—including non crypto-income.");
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "flex flex-col md:flex-row text-xl text-neutral-1100 text-left leading-none items-start md:items-center mb-6 gap-y-2 md:gap-x-5");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "flex flex-row items-center gap-x-3 md:gap-x-1");
        // CheckmarkIcon is a property, so each access builds a fresh fragment that renders as a
        // region inside this row.
        builder.AddContent(15, CheckmarkIcon);
        // Added as markup so the <b> tag renders as bold instead of being escaped into visible
        // text.
        builder.AddMarkupContent(16, "<span>Starts at <b>$200-$300/hr</b> *dependent on complexity</span>");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<TaxReturnBookButton>(17);
        builder.CloseComponent();
        // Closes the hero wrapper opened at sequence 0, after the price row and the first booking
        // button.
        builder.CloseElement();

        // Promo section
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "relative h-full");
        // Two background images, one shown from the md breakpoint up and one below it. Both sit
        // inside the relative container, so the absolute div opened next is positioned over them.
        builder.AddMarkupContent(20,
            "<div class=\"w-screen\"><img src=\"https://assets.example/tax-return-bg.png\" alt class=\"hidden md:block w-full\">\n" +
            "        <img src=\"https://assets.example/tax-return-bg-mobile.png\" alt class=\"block md:hidden\"></div>");

        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "absolute");

        // How it works
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "flex flex-col pt-1 mt-20 pb-3 items-center px-4 md:px-16");

        builder.OpenElement(25, "h2");
        builder.AddAttribute(26, "class", CardHeaderClass);
        builder.AddContent(27, "How it Works");
        builder.CloseElement();

        // Cards alternate the image side. With imageFirst true the picture is emitted before the
        // text cell and lands in the left column on md screens; with false it follows the text. On
        // the one-column mobile grid the flag simply sets vertical order.
        builder.AddContent(28, Card(
            "Schedule A Free Confidential Consultation",
            "text-3xl md:text-4xl text-gray-950 font-medium pt-4 max-w-xs",
            "Discuss your unique tax situation with our professionals over a 15 minute free confidential consultation. We’ll ask questions and get a sense if it is a good fit to work together. ",
            "https://assets.example/schedule-consultation.png",
            imageFirst: true));

        builder.AddContent(29, Card(
            "Receive An Estimate",
            CardHeaderClass,
            "Based on your consultation, we’ll give you an estimate regarding cost and how much time completing your full tax return should take.",
            "/assets/individual/done_for_you/alex_quote.svg",
            imageFirst: false));

        builder.AddContent(30, Card(
            "Let Us Get To Work",
            CardHeaderClass,
            "Complete our customer engagement letter, and let our tax professionals get to work!",
            "/assets/individual/expert_review/questionnaire.svg",
            imageFirst: true));

        // Closes the How it Works column; the overlay and promo containers are still open.
        builder.CloseElement();

        // Who is a good fit
        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "w-full flex justify-center px-auto bg-primary-100 py-20 mb-8");
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "flex flex-col items-center text-center max-w-178 px-2");

        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "font-medium text-5xl text-gray-950 pt-4.5 pb-3 text-neutral-1200 mb-5");
        builder.AddContent(37, "Who Is A Good Fit For Our Tax Return Services?");
        builder.CloseElement();

        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", "flex flex-col md:flex-row flex-wrap text-xl text-neutral-1100 text-left leading-none items-center md:justify-center mb-5 gap-y-2 gap-x-6");
        // Every iteration reuses sequence numbers 40 to 44. This is valid in a loop because the
        // numbers mark code positions, not items.
        foreach (var c in _checkmarkItems)
        {
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "flex flex-row flex-shrink-0 items-center gap-x-3 md:gap-x-1");
            builder.AddContent(42, CheckmarkIcon);
            builder.OpenElement(43, "span");
            builder.AddContent(44, c);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.AddMarkupContent(45, "<hr class=\"w-full mt-1 mb-5\">");

        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "class", "pb-4 font-normal text-2xl text-gray-900 leading-8 text-neutral-1100 mb-10");
        builder.AddContent(48, "Not sure if it makes sense to work together? Schedule a free consultation with our team to find out.");
        builder.CloseElement();

        builder.OpenComponent<TaxReturnBookButton>(49);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();

        // FAQ
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "px-4 md:px-16 pt-8");
        builder.OpenComponent<TaxReturnFAQ>(52);
        builder.CloseComponent();
        builder.CloseElement();

        // Closes the absolute overlay and then the relative promo container, matching the two
        // opens before How it Works.
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Passes parameters by name as strings, so a renamed Icon parameter would surface only as an
    /// error at render time.
    /// </summary>
    private static RenderFragment CheckmarkIcon => builder =>
    {
        builder.OpenComponent<IconComponent>(0);
        builder.AddComponentParameter(1, "Type", IconType.CircleFilled);
        builder.AddComponentParameter(2, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(3, "Class", CheckmarkIconClass);
        builder.CloseComponent();
    };

    /// <summary>
    /// Builds a two-column grid holding an image cell and a text cell (title, paragraph, booking
    /// button). The two possible image spots use different sequence numbers, 2 and 12, so each
    /// keeps its own place in the order.
    /// </summary>
    private static RenderFragment Card(string title, string titleClass, string text, string imageSource, bool imageFirst) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", CardClass);

        if (imageFirst)
        {
            builder.AddContent(2, CardImage(imageSource));
        }

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", CardContentClass);

        builder.OpenElement(5, "h3");
        builder.AddAttribute(6, "class", titleClass);
        builder.AddContent(7, title);
        builder.CloseElement();

        builder.OpenElement(8, "p");
        builder.AddAttribute(9, "class", CardTextClass);
        builder.AddContent(10, text);
        builder.CloseElement();

        builder.OpenComponent<TaxReturnBookButton>(11);
        builder.CloseComponent();

        builder.CloseElement();

        if (!imageFirst)
        {
            builder.AddContent(12, CardImage(imageSource));
        }

        builder.CloseElement();
    };

    /// <summary>
    /// alt is added with no value, so the rendered img carries an alt attribute without text.
    /// </summary>
    private static RenderFragment CardImage(string source) => builder =>
    {
        builder.OpenElement(0, "img");
        builder.AddAttribute(1, "class", CardImageClass);
        builder.AddAttribute(2, "src", source);
        builder.AddAttribute(3, "alt");
        builder.CloseElement();
    };
}
