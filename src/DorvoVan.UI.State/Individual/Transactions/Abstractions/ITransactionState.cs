using System.Collections.Immutable;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;

public interface ITransactionState
{
    public IImmutableList<long> TransactionIds { get; init; }

    /// <summary>
    /// Records will always be presented in this sort direction from the server and client.
    /// If the user wants to view records in another direction, the server pagination details
    /// and transaction filters will be updated to get the data in the desired direction.
    /// </summary>
    public SortDirection SortDirection { get; init; }

    /// <summary>
    /// The filters to apply to the transactions.
    /// </summary>
    public TransactionFilters TransactionFilters { get; init; }

    /// <summary>
    /// Pagination details for client-side stuff react tables.
    /// </summary>
    public ClientPaginationDetails ClientPaginationDetails { get; init; }

    /// <summary>
    /// Pagination details for server-side stuff (not for client react tables)
    /// </summary>
    public ServerPaginationDetails ServerPaginationDetails { get; init; }
    /// <summary>
    /// Tracks the latest request, so a response whose id differs can be recognized as belonging to
    /// an older request.
    /// </summary>
    public Guid CurrentRequestId { get; init; }

    // we need PageSize for infinite scroll support. I realize this might belong in ClientPaginationDetails
    // but we don't really have a good way of dealing with the concepts of DisplayedItemCount for infinite scroll
    // tables. For now, we'll just have PageSize here and use it for both cases.
    public int PageSize { get; init; }
}
