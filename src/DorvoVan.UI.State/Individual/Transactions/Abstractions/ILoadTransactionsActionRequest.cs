/*
 * Extends the filters request with client pagination, a request id, and flags for optional data:
 * group headers, asset balances, inflow and outflow assets, portfolio data and balance report
 * entries.
 */
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;

public interface ILoadTransactionsActionRequest : ILoadTransactionFiltersActionRequest
{
    public ClientPaginationDetails ClientPaginationDetails { get; init; }
    public bool LoadGroupHeaders { get; init; }
    public bool IncludeAssetBalances { get; init; }
    public bool IncludeInflowOutflowAssets { get; init; }
    /// <summary>
    /// Nullable, so a request can leave the zero-basis choice unset rather than true or false.
    /// </summary>
    public bool? AssumedZeroBasis { get; init; }
    public bool LoadPortfolioData { get; init; }
    public bool LoadBalanceReportEntries { get; init; }
    /// <summary>
    /// Each request carries its own Guid, which lets responses be matched to the request that asked
    /// for them.
    /// </summary>
    public Guid RequestId { get; init; }
}
