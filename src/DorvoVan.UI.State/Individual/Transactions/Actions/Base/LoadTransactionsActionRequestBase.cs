/*
 * Abstract base for requests to load transactions, carrying the query options and a completion
 * handle. Each new instance gets its own RequestId and its own TaskCompletionSource, so a caller
 * can await Result.Task for that one request. The task finishes only when something completes the
 * source.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using System.Threading.Tasks;


namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;


public abstract record LoadTransactionsActionRequestBase : ILoadTransactionsActionRequest
{
    public virtual TransactionFilters? TransactionFilters { get; init; } // : ILoadTransactionsActionRequest
    public virtual SortDirection SortDirection { get; init; } // : ILoadTransactionsActionRequest
    public virtual ClientPaginationDetails ClientPaginationDetails { get; init; } // : ILoadTransactionsActionRequest
    public virtual bool? AssumedZeroBasis { get; init; } // : ILoadTransactionsActionRequest
    public virtual bool IncludeAssetBalances { get; init; } // : ILoadTransactionsActionRequest
    public virtual bool IncludeInflowOutflowAssets { get; init; } // : ILoadTransactionsActionRequest
    public virtual bool LoadGroupHeaders { get; init; } // : ILoadTransactionsActionRequest
    /// <summary>
    /// The only flag that defaults to true; the other bools default to false, and AssumedZeroBasis
    /// to null, which keeps "not given" apart from false.
    /// </summary>
    public virtual bool LoadPortfolioData { get; init; } = true; // : ILoadTransactionsActionRequest
    public virtual bool LoadBalanceReportEntries { get; init; } // : ILoadTransactionsActionRequest
    /// <summary>
    /// Initializers run only on construction: a with-expression copy keeps the same RequestId and
    /// shares the same Result object.
    /// </summary>
    public Guid RequestId { get; init; } = Guid.NewGuid(); // : ILoadTransactionFiltersActionRequest
    public TaskCompletionSource Result { get; init; } = new(); // IActionResult
}
