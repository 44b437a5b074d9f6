/*
 * Defines a modal that resolves to a bool, plus the data half of the layout that the modal shows.
 * The modal wraps the layout in a shared modal component and passes down a close delegate. Both
 * that delegate and the close override set the result to false, so no shown path completes the
 * modal with true. The layout half supplies the professional entries, their record shape, the
 * invite link and the class strings that the render half reads.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.PurchaseTaxConsultationModal;

/// <summary>
/// The bool type argument is the result type passed to SetResult.
/// </summary>
public class PurchaseTaxConsultationModal : ModalBase<bool>
{
    /// <summary>
    /// Overrides the base close hook and reports false, the same result as the delegate given to
    /// the layout.
    /// </summary>
    public override void OnClose()
    {
        SetResult(false);
    }

    /// <summary>
    /// Kept as its own method so it can be wrapped in an Action and passed to the layout as the
    /// CloseModal parameter.
    /// </summary>
    private void CloseModal()
    {
        SetResult(false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Modal receives only class strings and a Body fragment, and no header fragment is passed
        // from here. pb-0 removes the header's bottom padding.
        __builder.OpenComponent<Modal>(0);
        __builder.AddComponentParameter(1, "HeaderClass", "pb-0");
        __builder.AddComponentParameter(2, "BodyClass", "flex flex-col items-center justify-center w-full p-4 md:p-16 max-w-7xl mx-auto");
        __builder.AddComponentParameter(3, "Class", "bg-gray-100");
        __builder.AddAttribute(4, "Body", (RenderFragment)(__builder2 =>
        {
            __builder2.AddMarkupContent(5, "<a class=\"hidden\" href=\"/\"></a>\n        ");
            __builder2.OpenComponent<PurchaseTaxConsultationLayout>(6);
            // new Action(CloseModal) makes a delegate bound to this modal instance, so the layout
            // can set this modal's result without knowing its type.
            __builder2.AddComponentParameter(7, "CloseModal", new Action(CloseModal));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}

public partial class PurchaseTaxConsultationLayout : StatefulComponent
{
    /// <summary>
    /// Each entry becomes one card in the layout's render, in list order. The list is built per
    /// component instance, and no shown code changes it after that.
    /// </summary>
    private List<CryptoPro> _professionals =
    [
        new()
        {
            Name = "Casey Whitfield",
            Company = "Northfield Tax Advisors",
            Image = "https://imagedelivery.net/YOUR_ACCOUNT_HASH/ede43be6-8fd9-4b99-b352-6b53fd516100/public",
            Text =
            [
                "Casey Whitfield is both a Certified Public Accountant (CPA) and a tax lawyer, and is the Principal of both Northfield Tax Advisors and Whitfield Law. Casey has specialized in the digital asset space since 2018 and is one of the leading crypto tax and accounting authorities for entrepreneurs and investors in the cryptocurrency ecosystem. Casey leverages his in-depth knowledge of the crypto and NFT market with his tax expertise to help clients understand cryptocurrency tax law and accounting implications.",
                "Prior to Northfield Tax Advisors, Casey worked at Ernst & Young, a multinational professional services firm and one of the largest accounting firms in the world. Casey holds a Bachelor of Science from the University of Southern California’s Leventhal School of Accounting, JD from Southwestern Law School and a Tax LLM from New York University.",
            ],
            LinkedInUrl = "https://www.linkedin.com/company/northfield-tax-advisors/",
            PaymentUrl = "https://buy.stripe.com/YOUR_PAYMENT_LINK_1",
        },
        new()
        {
            Name = "Morgan Ellery",
            Company = "Ellery Law Group",
            Image = "https://imagedelivery.net/YOUR_ACCOUNT_HASH/0ecf765c-0d61-4f81-0b9c-8c0657a45a00/public",
            Text =
            [
                "Morgan Ellery is an industry-leading crypto tax attorney and CPA. He and his firm, Ellery Law Group, have focused on cryptocurrency taxes since 2014 and have prepared thousands of crypto tax returns for retail investors, whales, celebrity clients, and blockchain businesses. With an extensive background in tax controversy and business law, Morgan can also assist with audits, tax debt, business formation, advertising compliance, and much more.",
            ],
            LinkedInUrl = "https://www.linkedin.com/company/ellery-law-group/",
            PaymentUrl = "https://buy.stripe.com/YOUR_PAYMENT_LINK_2",
        },
    ];

    /// <summary>
    /// Holds one card's data. Every string defaults to empty and Text to an empty list, so unset
    /// fields render as blank text, no profile icon and no paragraphs rather than failing on null.
    /// </summary>
    public record CryptoPro
    {
        public string Name { get; set; } = string.Empty;

        public string Image { get; set; } = string.Empty;

        public string Company { get; set; } = string.Empty;

        /// <summary>
        /// Each string renders as one paragraph on the card.
        /// </summary>
        public List<string> Text { get; set; } = [];

        /// <summary>
        /// An empty value hides the profile icon button on the card.
        /// </summary>
        public string LinkedInUrl { get; set; } = string.Empty;

        /// <summary>
        /// Link target of the card's booking button.
        /// </summary>
        public string PaymentUrl { get; set; } = string.Empty;
    }

    /// <summary>
    /// Link target of the promotion card's button.
    /// </summary>
    private const string InviteLink = "https://YOUR_ACCOUNT_ID.typeform.com/to/YOUR_FORM_ID";

    /// <summary>
    /// Holds the spacing, background and padding shared by both card kinds. CardClass and
    /// PromotionCardClass build on it through constant interpolated strings, which C# allows
    /// because every part is itself a constant.
    /// </summary>
    private const string BaseCardClass = "gap-x-12 items-center bg-white py-12 md:py-20 px-4 md:px-12";
    /// <summary>
    /// Adds the one-to-two column grid that splits a professional's card into image and text.
    /// </summary>
    private const string CardClass = $"grid grid-cols-1 md:grid-cols-2 {BaseCardClass}";
    private const string CardContentClass = "flex flex-col h-full max-w-130";
    private const string CardHeaderClass = "text-[2rem] text-gray-950 font-medium leading-tight ";
    private const string CardSubheaderClass = "flex items-center text-regular text-gray-700 font-medium pb-6 pt-4";
    private const string CardTextClass = "text-regular text-gray-900 font-normal leading-7 pb-3";
    private const string CardImageClass = "object-fill mx-auto";
    /// <summary>
    /// Adds a bordered outline and centred text to the shared base, without the grid that the
    /// professional cards use.
    /// </summary>
    private const string PromotionCardClass = $"{BaseCardClass} border border-primary-400 border-solid text-center py-20";

    [Inject]
    public required Components.Services.Modal.Abstractions.IModalService ModalService { get; set; }

    /// <summary>
    /// Supplied by the modal as a delegate that sets the modal's result to false.
    /// </summary>
    [Parameter]
    public required Action CloseModal { get; set; }

}
