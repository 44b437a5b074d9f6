/*
 * Holds the review-warnings slice of store state: transaction ids, sort, page size, filters,
 * client and server pagination, request id and loading status. As a record with init-only
 * properties, it is replaced through with-expressions rather than changed in place. Unload and
 * Empty both return a fresh state marked Unloaded, so clearing drops the ids, filters and
 * pagination together.
 */
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;


public record ReviewWarningsState
    : ILoadable<ReviewWarningsState>, ITransactionState
{
    public IImmutableList<long> TransactionIds { get; init; } = ImmutableList<long>.Empty;
    public SortDirection SortDirection { get; init; } = SortDirection.Descending;
    public int PageSize { get; init; } = 50;
    public TransactionFilters? TransactionFilters { get; init; }
    public ClientPaginationDetails ClientPaginationDetails { get; init; }
    public ServerPaginationDetails ServerPaginationDetails { get; init; }
    /// <summary>
    /// Stays Guid.Empty until a new state sets it.
    /// </summary>
    public Guid CurrentRequestId { get; init; }
    public LoadingValue LoadingValue { get; init; }


    /// <summary>
    /// Ignores every current value, so PageSize also goes back to 50 and SortDirection back to
    /// Descending.
    /// </summary>
    public ReviewWarningsState Unload() => Empty;
    /// <summary>
    /// A property with new() rather than a cached field, so each access builds a separate instance.
    /// </summary>
    public static ReviewWarningsState Empty => new()
    {
        LoadingValue = LoadingValue.Unloaded
    };
}
