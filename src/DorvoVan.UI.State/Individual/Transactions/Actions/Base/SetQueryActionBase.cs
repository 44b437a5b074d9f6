/*
 * Abstract base for actions that set a transaction query (filters, sort direction and client
 * paging) and signal completion through Result.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using System.Threading.Tasks;


namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;


public abstract record SetQueryActionBase
    : IActionResult
{
    public TransactionFilters? TransactionFilters { get; init; }
    public SortDirection SortDirection { get; init; }
    /// <summary>
    /// Both this and LoadPortfolioData default to true, so they stay on unless a derived record or
    /// initializer sets false.
    /// </summary>
    public bool LoadTransactions { get; init; } = true;
    public TaskCompletionSource Result { get; init; } = new();
    /// <summary>
    /// null! only silences the nullable warning; the value stays null until an initializer sets it.
    /// </summary>
    public ClientPaginationDetails ClientPaginationDetails { get; init; } = null!;
    public bool LoadPortfolioData { get; init; } = true;
}
