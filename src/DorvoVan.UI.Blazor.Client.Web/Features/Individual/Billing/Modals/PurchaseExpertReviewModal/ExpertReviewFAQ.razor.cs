/*
 * Shows a fixed set of question-and-answer pairs as expandable panels in a two-column grid under a
 * heading. The entries live in a list that each component instance builds for itself. The render
 * method walks that list once per render and gives each entry's question to a panel header and its
 * answer to a panel body. No parameter or state feeds the output, so every render produces the
 * same tree.
 */
using DorvoVan.UI.Blazor.Components.Common.ExpansionPanel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.PurchaseExpertReviewModal;

/// <summary>
/// Takes no parameters and injects nothing, so it can be dropped into a page as is.
/// </summary>
public class ExpertReviewFAQ : ComponentBase
{
    /// <summary>
    /// List order is display order, and the grid fills row by row. On medium screens and wider, the
    /// first, third and fifth entries land in the left column. Answers may hold inline HTML such as
    /// links and line breaks, because the body is emitted as markup rather than as text.
    /// </summary>
    private List<Question> _questions =
    [
        new()
        {
            // Header is plain text and is HTML-encoded when rendered, unlike Body.
            Header = "How does it work?",
            Body =
                "Once you purchase an expert review, a DorvoVan expert will perform a complete audit of your account. Once complete, you will receive a detailed report detailing any issues flagged with your account and steps to fix them.",
        },
        new()
        {
            Header = "Does the Expert Review service provide audit coverage?",
            Body =
                "DorvoVan does not assume any liability for the results of your final tax report. However, as a part of the report package, we include a comprehensive Audit Trail Report which provides a detailed breakdown behind the accounting for all of your transactions.",
        },
        new()
        {
            Header = "What is included in the Expert Review Service?",
            Body =
                "You will work directly with a DorvoVan expert through email and live chat as we perform a complete audit of your account. As a final output, you will receive a detailed report describing all discovered issues within your account as well as the steps you can take to fix these issues. ",
        },
        new()
        {
            Header = "Will you file my tax return for me?",
            Body =
                "DorvoVan does not file tax reports on your behalf. If you are looking for someone to file your tax return for you, we recommend connecting with one of our <a href='https://dorvovan.io/crypto-tax-accountants' target='_blank' class='text-primary-400'>vetted tax partners</a>. <br /><br />Additionally, we are integrated with all the major online tax software platforms such as TurboTax and TaxAct if you wish to file your taxes with one of these services.",
        },
        new()
        {
            Header = "Can you enter my data for me?",
            Body =
                "The Expert Review service does not include data entry on your behalf. DorvoVan supports hundreds of integrations to automate the data import process, but for platforms that we don’t automatically support, you may need to import your transactions manually. The Expert Review team is able to provide guidance on this process as we have extensive knowledge of best practices for working with major exchanges, wallets, and protocols in the crypto ecosystem.",
        },
    ];

    /// <summary>
    /// Sequence numbers belong to source positions, not to loop passes. Every panel reuses 3
    /// through 14, and no key is set, so each panel is matched to the previous render by its
    /// position in the list.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "<h3 class=\"text-[2rem] text-gray-950 font-medium pb-8 text-center\">Frequently Asked Questions</h3>\n");
        __builder.OpenElement(1, "div");
        __builder.AddAttribute(2, "class", "grid grid-cols-1 md:grid-cols-2 gap-6 pb-44");
        // Each pass opens one panel and closes it before the next. With an empty list, only the
        // heading and an empty grid div are rendered.
        foreach (var item in _questions)
        {
            __builder.OpenComponent<ExpansionPanel>(3);
            __builder.AddComponentParameter(4, "ShowDivisor", (object)false);
            __builder.AddComponentParameter(5, "HeaderClass", "p-8");
            __builder.AddComponentParameter(6, "Class", "h-min");
            // The lambda captures the loop variable. C# gives each foreach pass its own variable,
            // so each panel's fragment reads its own entry and not the last one.
            __builder.AddAttribute(7, "Header", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenElement(8, "div");
                __builder2.AddAttribute(9, "class", "text-[1.25rem] text-gray-950 font-medium");
                __builder2.AddContent(10, item.Header);
                __builder2.CloseElement();
            }));
            __builder.AddAttribute(11, "Body", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenElement(12, "div");
                __builder2.AddAttribute(13, "class", "text-lg leading-[1.44rem] text-gray-950 font-normal px-8 pb-8");
                // Casting to MarkupString inserts Body as raw HTML, which lets the anchor and
                // break tags in the answers render as elements. Any text in Body is therefore
                // emitted without encoding.
                __builder2.AddContent(14, (MarkupString)item.Body);
                __builder2.CloseElement();
            }));
            // The panel is closed only after both fragments and the three parameters are attached,
            // which ties them all to this one panel.
            __builder.CloseComponent();
        }

        // Closes the grid div opened before the loop, after the last panel.
        __builder.CloseElement();
    }
}

/// <summary>
/// Holds one FAQ entry. Both properties default to an empty string, so an entry with only one part
/// set still renders empty text and not null content.
/// </summary>
internal class Question
{
    public string Header { get; set; } = string.Empty;

    public string Body { get; set; } = string.Empty;
}
