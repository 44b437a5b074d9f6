/*
 * Lays out one row of up to five column slots supplied as render fragments: date, label, asset,
 * change and balance. On desktop the row is a CSS grid that is hidden below the md breakpoint.
 * With Mobile set, each slot becomes a full-width flex line stacked vertically. The label slot and
 * grid width both depend on the cascaded ShowLabelColumn flag.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails;

public class TransactionDetailsRow : ComponentBase {
    private const string MobileColumnClass = "flex items-center justify-between py-2.5 gap-x-2";
    
    /// <summary>
    /// Without an ancestor supplying this value it stays false. The label column is then omitted
    /// and the grid uses 12 columns.
    /// </summary>
    [CascadingParameter(Name = "ShowLabelColumn")]
    public bool ShowLabelColumn { get; set; }

    [Parameter]
    public RenderFragment? DateColumn { get; set; }
    
    [Parameter]
    public RenderFragment? LabelColumn { get; set; }

    [Parameter]
    public RenderFragment? AssetColumn { get; set; }
    
    [Parameter]
    public RenderFragment? ChangeColumn { get; set; }

    [Parameter]
    public RenderFragment? BalanceColumn { get; set; }

    [Parameter]
    public string Class { get; set; } = string.Empty;

    [Parameter]
    public bool Mobile { get; set; }

    /// <summary>
    /// The Mobile flag selects every class in this row. On mobile all column classes collapse to
    /// the same flex line style.
    /// </summary>
    private string WrapperClass => Mobile ? MobileWrapperClass : DesktopWrapperClass;
    private string DateColumnClass => Mobile ? MobileColumnClass : "col-span-3";
    private string LabelColumnClass => Mobile ? MobileColumnClass : "col-span-3";
    private string AssetColumnClass => Mobile ? MobileColumnClass : "col-span-2";
    private string ChangeColumnClass => Mobile ? MobileColumnClass : "col-span-4";
    private string BalanceColumnClass => Mobile ? MobileColumnClass : "col-span-3";
    private string DesktopWrapperClass => $"{Class} {TableGridSizeClass} hidden md:grid gap-x-4 py-2.5 px-4 lg:px-6";
    /// <summary>
    /// The column spans must add up to the grid width. With the label column, 3+3+2+4+3 = 15.
    /// Without it, 3+2+4+3 = 12.
    /// </summary>
    private string TableGridSizeClass => ShowLabelColumn ? "grid-cols-15" : "grid-cols-12";
    private string MobileWrapperClass => $"{Class} flex flex-col w-full px-4";

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", DateColumnClass);
        // A null fragment adds nothing, so an unset slot still renders its empty column div and
        // keeps the grid alignment.
        builder.AddContent(4, DateColumn);
        builder.CloseElement();

        // The label div is skipped entirely when the flag is false. The remaining spans then fill
        // the 12-column grid exactly.
        if (ShowLabelColumn) {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", LabelColumnClass);
            builder.AddContent(7, LabelColumn);
            builder.CloseElement();
        }

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", AssetColumnClass);
        builder.AddContent(10, AssetColumn);
        builder.CloseElement();
        builder.AddMarkupContent(11, "\n    ");

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", ChangeColumnClass);
        builder.AddContent(14, ChangeColumn);
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n    ");

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", BalanceColumnClass);
        builder.AddContent(18, BalanceColumn);
        builder.CloseElement();

        builder.CloseElement();
    }
}
