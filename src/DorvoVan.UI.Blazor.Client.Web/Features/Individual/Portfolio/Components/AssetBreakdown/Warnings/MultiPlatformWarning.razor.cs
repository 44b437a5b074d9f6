/*
 * Shows an information icon whose tooltip explains that figures in a cost basis or unrealized
 * return column are averaged across several wallets holding the asset. The text depends on which
 * column the icon sits in.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown.Warnings;

public class MultiPlatformWarning : AssetBreakdownWarningBase
{
    [Parameter]
    public required AssetBreakdownColumnType ColumType { get; set; }

    /// <summary>
    /// Only the `CostBasis` and `UnrealizedReturn` column types get text. Any other type yields
    /// null, which is passed to the tooltip as its content. A null ticker symbol concatenates as an
    /// empty string.
    /// </summary>
    private string? TooltipText => ColumType switch
    {
        AssetBreakdownColumnType.CostBasis => "You hold " + Context.Asset?.TickerSymbol + " in multiple wallets. This cost " +
                                              "basis is calculated as an average from holdings across all" +
                                              " wallets.",
        AssetBreakdownColumnType.UnrealizedReturn => "You hold " + Context.Asset?.TickerSymbol + " in multiple wallets. " +
                                                     "This unrealized gain is calculated from your average cost basis " +
                                                     "for " + Context.Asset?.TickerSymbol + ".",
        _ => null
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Tooltip>(0);
        builder.AddComponentParameter(1, "Content", TooltipText);
        builder.AddComponentParameter(2, "Placement", Placement.Top);
        builder.AddComponentParameter(3, "Class", "whitespace-normal w-80");
        builder.AddComponentParameter(4, "WrapperClass", "flex items-center self-center");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Icon>(6);
            content.AddComponentParameter(7, "Class", "text-gray-600 hover:text-gray-900");
            content.AddComponentParameter(8, "Type", IconType.InformationCircle);
            content.AddComponentParameter(9, "Size", Size.Medium);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
