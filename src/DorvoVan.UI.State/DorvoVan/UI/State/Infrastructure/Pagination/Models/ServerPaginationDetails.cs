using DorvoVan.UI.Common.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Infrastructure.Pagination.Models;

/// <summary>
/// Model for tracking server pagination details for an action in a list page view.
/// </summary>
public record ServerPaginationDetails
{
    /// <summary>
    /// Gets the total item count for this action.
    /// </summary>
    public int TotalItemCount { get; init; }

    /// <summary>
    /// Gets the page numbers to display.
    /// </summary>
    public int[] PageNumbers { get; init; } = null!;

    /// <summary>
    /// Gets the guid query identifier to use when requesting more pages from the query.
    /// </summary>
    public Guid QueryId { get; init; }

    /// <summary>
    /// An immutable set of the list groupings returned for the current page.
    /// </summary>
    public ImmutableHashSet<ListGroupHeader> GroupHeaders { get; init; }
        = ImmutableHashSet<ListGroupHeader>.Empty;

    /// <summary>
    /// Gets the ledger version the query was run against the last time it was run successfully against the service.
    /// </summary>
    public DateTimeOffset? LedgerVersion { get; init; }
}
