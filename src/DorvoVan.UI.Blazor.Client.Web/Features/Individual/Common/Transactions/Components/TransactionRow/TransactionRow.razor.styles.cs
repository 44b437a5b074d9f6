/*
 * Builds the CSS class strings for the row from its current state: expansion from the store,
 * focus, selection, scroll target, display mode, viewport, and whether Content or Mobile fragments
 * exist. Each property is recomputed on every read, so the classes change on screen only when the
 * row actually renders.
 */
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;

public partial class TransactionRow
{
    private string WrapperClasses => $"transaction-row group-row transition duration-200 {WrapperHighlightClasses} {WrapperIdentifierClasses} {WrapperColorClasses} {WrapperCursorClass}";

    /// <summary>
    /// A primary border marks a row that is expanded or Focused.
    /// </summary>
    private string? WrapperColorClasses => !Expanded && !Focused
        ? null
        : "rounded border border-primary-400";

    /// <summary>
    /// Applied only to the row the scroller marks with ScrollTo, adding a thicker border and
    /// raising it above its neighbours.
    /// </summary>
    private string? WrapperHighlightClasses => !ScrollTo
        ? null :
        $"border-2 border-primary-300 rounded z-10 {PulseBorderAnimation[1]}";

    private string WrapperCursorClass => !HasContent
        ? "cursor-auto"
        : "cursor-pointer";

    private string? WrapperIdentifierClasses => Expanded
        ? "expanded-row"
        : null;

    private string RowWrapperClasses => $"box-border border-b flex items-center group {RowColorClasses} {RowWrapperColorClasses} {RowWrapperSpacingClasses} {RowWrapperDisabledClasses} {RowWrapperHoverClass}";

    private string MobileRowWrapperClasses => $"box-border border-b group w-full {RowColorClasses} {RowWrapperColorClasses} {RowWrapperDisabledClasses} {RowWrapperHoverClass}";

    /// <summary>
    /// Expanded rows get a grey background with rounded top corners, and only TabletPlus uses the
    /// primary border colour. Any other viewport value falls back to the expanded look whether or
    /// not the row is expanded.
    /// </summary>
    private string RowWrapperColorClasses => (Expanded, ViewportSize) switch
    {
        (true, ViewportSize.TabletPlus) => "bg-gray-50 border-primary-300 rounded-t",
        (true, ViewportSize.Phablet) => "bg-gray-50 border-gray-200 rounded-t",
        (true, ViewportSize.Mobile) => "bg-gray-50 border-gray-200 rounded-t",
        (false, ViewportSize.TabletPlus) => "bg-white border-gray-200",
        (false, ViewportSize.Phablet) => "bg-white border-gray-200",
        (false, ViewportSize.Mobile) => "bg-white border-gray-200",
        _ => "bg-gray-50 border-gray-200 rounded-t",
    };

    private string? RowWrapperSpacingClasses => TransactionDisplayMode switch
    {
        VirtualScrollDisplayMode.List => "p-2",
        VirtualScrollDisplayMode.Table => "p-1",
        _ => null
    };

    /// <summary>
    /// Example: no Content and no Mobile fragment gives pointer-events-auto. No Content but a
    /// Mobile fragment on a Mobile viewport gives no class.
    /// </summary>
    private string? RowWrapperDisabledClasses => HasContent switch
    {
        false when !HasMobile || !MobileViewport => "pointer-events-auto",
        _ => null
    };

    /// <summary>
    /// Only collapsed rows that can expand show the hover background.
    /// </summary>
    private string? RowWrapperHoverClass  => HasContent && !Expanded
        ? "hover:bg-gray-50"
        : null;

    private string RowClasses => $"flex items-center rounded w-full relative {RowSpacingClasses}";

    private string? RowColorClasses => Selected
        ? "bg-gray-50"
        : null;

    private string? RowSpacingClasses => TransactionDisplayMode switch
    {
        VirtualScrollDisplayMode.List => "px-4",
        VirtualScrollDisplayMode.Table => "px-3",
        _ => null
    };

    private string SummaryClasses => $"grid py-6 space-y-2 flex items-center border-b border-gray-200 text-lg font-normal text-gray-950 {SummaryViewportClasses}";

    private string? SummaryViewportClasses => ViewportSize switch
    {
        ViewportSize.TabletPlus => "px-12 grid-cols-6",
        ViewportSize.Phablet => "px-12 grid-cols-6",
        ViewportSize.Mobile => "px-4 grid-cols-2",
        _ => null
    };

    private string DetailsClasses => $"transition transition-max-height bg-white rounded-b duration-200 {DetailsExpandedClasses}";

    /// <summary>
    /// Switching between max-h-0 and max-h-500 lets the transition in DetailsClasses animate the
    /// details open and closed.
    /// </summary>
    private string DetailsExpandedClasses => Expanded
        ? "max-h-500"
        : "max-h-0";
}
