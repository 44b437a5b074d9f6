/*
 * Renders a small merge icon for a transaction row, wrapped in a tooltip that reads "Merged
 * Transaction." above the icon. The only input is Mobile, which switches the tooltip off. The
 * markup is built by hand with fixed sequence numbers, which Blazor's diffing uses to match frames
 * between renders, so they must stay unique and unchanged within the method.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides;

public class MergedTransactionAside : ComponentBase
{
    [Parameter]
    public bool Mobile { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Tooltip>(0);
        builder.AddComponentParameter(1, "Content", "Merged Transaction.");
        builder.AddComponentParameter(2, "Placement", (Placement?)Placement.Top);
        // On mobile the tooltip is disabled, so only the bare icon is shown.
        builder.AddComponentParameter(3, "Disabled", Mobile);
        // The fragment keeps numbering from where the outer builder stopped, so no sequence number
        // is reused across the two builders.
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(childBuilder =>
        {
            childBuilder.OpenElement(5, "div");
            childBuilder.AddAttribute(6, "class", "flex items-center justify-center h-8.5 w-8.5");
            childBuilder.OpenComponent<Icon>(7);
            childBuilder.AddComponentParameter(8, "Type", IconType.Merge);
            childBuilder.AddComponentParameter(9, "Size", (Size?)Size.Small);
            childBuilder.AddComponentParameter(10, "Class", "opacity-100 pointer-events-auto text-gray-500");
            childBuilder.CloseComponent();
            childBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }
}
