/*
 * Holds the review list's state: the transaction ids shown, the active filters and sort direction,
 * paging details, the loading status and the status of saving missing historical prices. Unload
 * resets the state to Empty but carries the current filters and sort direction into the cached
 * fields.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Store;

public record ReviewState : ILoadable<ReviewState>, ITransactionState
{
    public IImmutableList<long> TransactionIds { get; init; } = ImmutableList<long>.Empty;
    public SortDirection SortDirection { get; init; } = SortDirection.Ascending;
    /// <summary>
    /// Only Unload sets the cached fields in this code.
    /// </summary>
    public SortDirection? CachedSortDirection { get; init; }
    /// <summary>
    /// Used by the query effect as the default page item limit.
    /// </summary>
    public int PageSize { get; init; } = 50;
    public TransactionFilters? TransactionFilters { get; init; }
    public TransactionFilters? CachedTransactionFilters { get; init; }

    public ClientPaginationDetails?ClientPaginationDetails { get; init; }
    public ServerPaginationDetails? ServerPaginationDetails { get; init; }

    public Guid CurrentRequestId { get; init; }
    public LoadingValue MissingHistoricalPriceSaving { get; init; }

    public ReviewState Unload()
    {
        // For example, a state with filters F and Descending order unloads to Empty with
        // CachedTransactionFilters F and CachedSortDirection Descending. SortDirection returns to
        // Ascending, PageSize returns to 50 and any earlier cached values are replaced.
        var unloadedState = Empty with
        {
            CachedTransactionFilters =  TransactionFilters,
            CachedSortDirection = SortDirection
        };
        
        return unloadedState;
    }

    /// <summary>
    /// Builds a new instance on each access.
    /// </summary>
    public static ReviewState Empty => new()
    {
        LoadingValue = LoadingValue.Unloaded,
        TransactionIds = ImmutableList<long>.Empty,
        ServerPaginationDetails = null,
        ClientPaginationDetails = null,
        TransactionFilters = null
    };

    public LoadingValue LoadingValue { get; init; }
}
