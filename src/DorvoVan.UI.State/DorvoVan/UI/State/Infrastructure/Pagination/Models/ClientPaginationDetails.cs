namespace DorvoVan.UI.State.Infrastructure.Pagination.Models;

/// <summary>
/// Model for tracking client pagination details for an action in a list page view.
/// </summary>
public class ClientPaginationDetails
{
    /// <summary>
    /// Gets the page numbers to display.
    /// </summary>
    public int[] PageNumbers { get; init; } = null!;

    /// <summary>
    /// Gets the maximum number of items in a page.
    /// </summary>
    public int PageItemLimit { get; init; } = 10;

    /// <summary>
    /// Gets the guid identifier of this query, if caching is supported by the query.
    /// </summary>
    public Guid? QueryId { get; init; }
}
