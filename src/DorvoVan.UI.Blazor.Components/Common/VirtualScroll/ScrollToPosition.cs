namespace DorvoVan.UI.Blazor.Components.Common.VirtualScroll;

internal record ScrollToPosition
{
    /// True if the scrolling command has been initiated. Initiation is the process of
    /// finding the absolute scrollTop position based on finding the section the destination
    /// row is within and accurately counting rows and other semanitc markers before the destination.
    internal bool Initiated { get; init; }
    /// <summary>
    /// These flags are set by creating a copy with a with-expression, since they are init-only.
    /// </summary>
    internal bool Rendered { get; init; }
    internal bool Reached { get; init; }
    internal bool Completed { get; init; }

    internal int ScrollTop { get; init; }
    /// <summary>
    /// Defaults to the first row of the first page until a target is assigned.
    /// </summary>
    internal RowPosition RowPosition { get; init; } = new (0, 0);
}
