/*
 * Describes one breakdown table column: its content type, its name, and CSS classes for the cell
 * and its inner wrapper.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdownTable;

public record AccountBreakdownTableColumn
{
    public AccountBreakdownColumnType Type { get; init; }
    public required string Name { get; init; }
    public string CellClasses { get; init; }
    public string InnerClasses { get; init; }
}
