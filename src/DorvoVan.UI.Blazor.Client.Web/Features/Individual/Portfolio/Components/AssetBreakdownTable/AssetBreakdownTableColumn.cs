/*
 * Describes one column of the asset breakdown table: its type, header name, cell and inner CSS
 * classes, and tooltip.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;

public record AssetBreakdownTableColumn
{
    public AssetBreakdownColumnType Type { get; init; }
    public required string Name { get; init; }
    public string CellClasses { get; init; }
    public string InnerClasses { get; init; }
    public string TooltipText { get; init; }
}
