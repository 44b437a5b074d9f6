/*
 * Holds one segment of a stacked bar: its percent, colour and optional tooltip.
 */
namespace DorvoVan.UI.Blazor.Components.Common.StackedBar;

public record StackedBarDataPoint
{
    public required int Percent { get; init; }
    public required string Color { get; init; }
    public string? Tooltip { get; init; }
}
