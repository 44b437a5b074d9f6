/*
 * Renders one titled block of transaction detail lines. It draws a bordered title bar, then one
 * TransactionDetailRecord per entry in Records, in enumeration order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Base;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails;

public class TransactionDetailSection : TransactionDetailsSectionBase {
    private const string TitleWrapperClass = "pt-4 text-md font-medium text-gray-950 border-t border-gray-200 px-4 lg:px-6";
    private const string RecordsWrapperClass = "pb-1.5 text-gray-950";

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", TitleWrapperClass);
        builder.AddContent(2, Title);
        builder.CloseElement();
        builder.AddMarkupContent(3, "\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", RecordsWrapperClass);
        // Every iteration reuses sequence numbers 6 and 7. SetKey makes the renderer match each
        // component to its record instead of to its position, so inserts or reorders keep per-row
        // state. Two equal records would be duplicate keys, which Blazor rejects. An empty Records
        // leaves just the empty wrapper div.
        foreach (var record in Records) {
            builder.OpenComponent<TransactionDetailRecord>(6);
            builder.AddComponentParameter(7, "Record", record);
            builder.SetKey(record);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
