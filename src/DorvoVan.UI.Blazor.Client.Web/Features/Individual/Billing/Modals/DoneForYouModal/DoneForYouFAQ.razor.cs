/*
 * Renders a fixed FAQ block for the Done For You offer: a heading, then a grid of expansion
 * panels, one per entry of a hard-coded question list. It has one column, or two from md width up.
 * BuildRenderTree walks the list in order and passes each entry's header and body to a panel as
 * render fragments, so panel order follows list order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.DoneForYouModal;

/// <summary>
/// Takes no parameters and reads no state; its content comes only from _questions, so every render
/// produces the same tree.
/// </summary>
public class DoneForYouFAQ : ComponentBase
{
    /// <summary>
    /// Seven entries, shown in this order. Body strings contain &lt;br/&gt; tags and are inserted
    /// as raw markup, so new body text must be valid HTML with reserved characters escaped. Header
    /// strings are rendered as plain text, so any tags in them would show literally.
    /// </summary>
    private List<Question> _questions = new()
    {
        new Question
        {
            Header = "Is this service right for me?",
            Body = "If you don’t know where to begin when filing your crypto taxes, or if you simply just want a helping hand - DorvoVan Done For You might be the right service for you!<br/><br/>When you sign up for DorvoVan’s Done For You program, you get all the features of our standard pricing plans, with the added benefit of a dedicated DorvoVan Expert who is available to work one-on-one with you until your account is in a state you’re confident in. Our DorvoVan Experts will meet with you for up to two 30 minute virtual consultation calls, be available via chat and/or email for any questions you may have, and will import and classify your data for you. Once we’ve concluded the import and review process for your account and are ready to generate your tax reports, we’ll transfer your information to a tax professional of your choice, or provide you with step-by-step instructions on uploading your DorvoVan data into TurboTax."
        },
        new Question
        {
            Header = "Will you import my data for me?",
            Body = "Yes, when you purchase DorvoVan Done For You, our team of experts will handle importing your data for you.<br/><br/>However, it is important to note that we will need your full participation in giving our team access to the required data from your exchanges, wallets, and blockchains (CSV files, API keys, etc.)<br/><br/>Our team will walk you through instructions on how to get us the data we need from your various crypto platforms."
        },
        new Question
        {
            Header = "What does my purchase include?",
            Body = "When you sign up for DorvoVan Done For You, you’ll receive every benefit of our standard pricing plans plus premium, one-on-one customer support from an expert who will import and classify your data, two 30 minute virtual consultations, and more."
        },
        new Question
        {
            Header = "What does my purchase not include?",
            Body = "DorvoVan Done For You does not include filing your taxes on your behalf. We will work with you to import your data, classify your transactions properly, and generate your finalized tax forms. Once complete, we can send your tax reports to a tax professional of your choice or work with you to import them into a tax filing platform such as TurboTax."
        },
        new Question
        {
            Header = "How much does DorvoVan Done For You cost?",
            Body = "$300/hour.<br/><br/>The length of time that it takes our experts to complete your tax reports depends on the complexity of your transaction history. The average client takes between 2-8 hours to complete."
        },
        new Question
        {
            Header = "Are you tax professionals? Can you give me formal tax advice?",
            Body = "No, we cannot provide you with tax advice. Instead, our Done For You service pairs you with a dedicated expert who will work with you to understand, import, and clean up your data on your behalf."
        },
        new Question
        {
            Header = "How do I sign up?",
            Body = "If you’re interested in checking out DorvoVan Done For You, fill out our pre-consultation questionnaire. Please have readily available all of the wallets, blockchains and exchanges you have used throughout your ENTIRE crypto trading history. This questionnaire will ask you several questions to get a better understanding of your crypto transaction history. We will also be requesting your wallet address(es), API keys and transaction history CSV files if these are available."
        }
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3 class=\"text-[2rem] text-gray-950 font-medium pb-8 text-center\">Frequently Asked Questions</h3>");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "grid grid-cols-1 md:grid-cols-2 gap-6 pb-20");
        // The loop reuses sequence numbers 3 to 15 on every pass, as Blazor expects for repeated
        // frames. With no key set, the diff pairs panels by position, so an entry inserted
        // mid-list updates each later panel in place with the next entry's content.
        foreach (var question in _questions)
        {
            // Parameters are passed by name as strings, so each name must match a public parameter
            // property on ExpansionPanel. A misspelt or renamed one is not caught when building;
            // Blazor throws when it sets parameters at render time.
            builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.ExpansionPanel.ExpansionPanel>(3);
            builder.AddComponentParameter(4, "MaxExpandedHeight", "max-h-120");
            builder.AddComponentParameter(5, "ShowDivisor", false);
            builder.AddComponentParameter(6, "HeaderClass", "p-8");
            builder.AddComponentParameter(7, "Class", "h-min");
            // The lambda captures the loop variable, and C# gives foreach a fresh variable on each
            // pass, so every panel's fragments read their own question rather than the last one.
            builder.AddComponentParameter(8, "Header", (RenderFragment)(header =>
            {
                header.OpenElement(9, "div");
                header.AddAttribute(10, "class", "text-[1.25rem] text-gray-950 font-medium");
                header.AddContent(11, question.Header);
                header.CloseElement();
            }));
            builder.AddComponentParameter(12, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(13, "div");
                body.AddAttribute(14, "class", "text-lg leading-[1.44rem] text-gray-950 font-normal px-8 pb-8");
                // The MarkupString cast inserts Body as HTML so the <br/> tags break lines;
                // without it they would appear as literal text.
                body.AddContent(15, (MarkupString)question.Body);
                body.CloseElement();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}

/// <summary>
/// One FAQ entry. Both properties are init-only and default to an empty string, so a partly filled
/// entry renders empty text rather than null, and entries cannot change after the list is built.
/// </summary>
internal class Question
{
    public string Header { get; init; } = string.Empty;
    public string Body { get; init; } = string.Empty;
}
