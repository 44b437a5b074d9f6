/*
 * Shows a chevron on a transaction row that points up when the row is expanded and down when it is
 * collapsed. The expanded flag comes from the injected Fluxor TransactionDetailsState for the
 * cascaded row item. The cascaded viewport size sets the icon size. Nothing renders until the
 * viewport size is known.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides;

public class TransactionExpandIconAside : ComponentBase
{
    [Inject]
    public IState<TransactionDetailsState> TransactionDetailsState { get; set; } = null!;

    [CascadingParameter]
    public RowParams<long> Props { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // While the viewport is Unknown the component emits no markup at all, not even the wrapper
        // div.
        if (Props.ViewportSize == ViewportSize.Unknown)
        {
            return;
        }

        // Mobile gets Size.Small; Desktop and any other known size get Size.Medium.
        var iconSize = Props.ViewportSize == ViewportSize.Mobile ? Size.Small : Size.Medium;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pl-2");
        // Each branch uses its own range of sequence numbers, so Blazor treats the up and down
        // icons as different frames and replaces one with the other on toggle.
        if (TransactionDetailsState.Value.TransactionIsExpanded(Props.Item))
        {
            builder.OpenComponent<Icon>(2);
            builder.AddComponentParameter(3, "Size", (Size?)iconSize);
            builder.AddComponentParameter(4, "Type", IconType.ChevronUp);
            builder.AddComponentParameter(5, "Class", "text-gray-400");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<Icon>(6);
            builder.AddComponentParameter(7, "Size", (Size?)iconSize);
            builder.AddComponentParameter(8, "Type", IconType.ChevronDown);
            builder.AddComponentParameter(9, "Class", "text-gray-400");
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
