/*
 * Renders a fixed FAQ: a centered heading followed by a grid of one or two columns, with one
 * collapsible panel per question. Each panel gets its header as plain text and its answer as raw
 * markup, both wrapped in styled divs. The panels' height cap, divider setting and padding are
 * fixed here and apply to every question alike.
 */
using DorvoVan.UI.Blazor.Components.Common.ExpansionPanel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.TaxReturnModal;

public class TaxReturnFAQ : ComponentBase
{
    /// <summary>
    /// Order here is display order. Adding a question needs only a new entry, because the render
    /// loop picks up every item in this list.
    /// </summary>
    private readonly List<Question> _questions = new()
    {
        new Question
        {
            Header = "Can you file my tax return even if I don’t have crypto income?",
            Body = "Yes. Our tax professionals specialize in tax return preparation regardless of income sources."
        },
        new Question
        {
            Header = "Can you calculate my crypto taxes and file my tax return for me?",
            Body =
                "Yes. Our tax professionals can handle all of your tax reporting from end-to-end. This includes importing, calculating, and reconciling your crypto transactions in addition to filing your full tax return."
        },
        new Question
        {
            Header = "How much will this cost?",
            Body =
                "Our pricing is dependent on the complexity of your tax situation. For less complex clients, our basic tax preparers start at $200/hr. For more complex clients requiring deeper expertise, our tax partners start at $300/hr. We will provide you with a cost estimate based on your specific situation after our free 15 minute consultation."
        }
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3 class=\"text-[2rem] text-gray-950 text-center font-medium pb-8\">Frequently Asked Questions</h3>\n");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "grid grid-cols-1 md:grid-cols-2 gap-6 pb-20");

        // Sequence numbers 3 to 15 repeat on each pass, which is how Blazor expects loop bodies to
        // be numbered. They identify the source position, not the item, so the numbers must not be
        // made to vary per question.
        foreach (var question in _questions)
        {
            builder.OpenComponent<ExpansionPanel>(3);
            builder.AddComponentParameter(4, "MaxExpandedHeight", "max-h-120");
            builder.AddComponentParameter(5, "ShowDivisor", false);
            builder.AddComponentParameter(6, "HeaderClass", "p-8");
            builder.AddComponentParameter(7, "Class", "h-min");
            // The foreach variable is fresh on each iteration, so each Header and Body fragment
            // captures its own question rather than the last one.
            builder.AddAttribute(8, "Header", (RenderFragment)(header =>
            {
                header.OpenElement(9, "div");
                header.AddAttribute(10, "class", "text-[1.25rem] text-gray-950 font-medium");
                header.AddContent(11, question.Header);
                header.CloseElement();
            }));
            builder.AddAttribute(12, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(13, "div");
                body.AddAttribute(14, "class", "text-lg leading-[1.44rem] text-gray-950 font-normal px-8 pb-8");
                // Casting to MarkupString renders the answer as HTML instead of encoded text. The
                // header, by contrast, is passed as a plain string and is encoded by AddContent.
                body.AddContent(15, (MarkupString)question.Body);
                body.CloseElement();
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
