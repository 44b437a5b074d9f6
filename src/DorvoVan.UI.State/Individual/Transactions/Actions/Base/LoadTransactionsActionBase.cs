/*
 * Base record for actions that carry the data of a transaction load: ids, server paging, filters
 * and whether to load balance report entries, matching ILoadTransactionsAction.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;


namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;


public record LoadTransactionsActionBase : ILoadTransactionsAction
{
    public IImmutableList<long> TransactionIds { get; init; } = ImmutableList<long>.Empty; // : ILoadTransactionsAction
    /// <summary>
    /// Starts as a new object rather than null, so readers get a value when no paging is given.
    /// </summary>
    public ServerPaginationDetails ServerPaginationDetails { get; init; } = new(); // : ILoadTransactionsAction
    public TransactionFilters? TransactionFilters { get; init; } // : ILoadTransactionsAction
    /// <summary>
    /// Virtual so a derived action can override the default of false.
    /// </summary>
    public virtual bool LoadBalanceReportEntries { get; init; } // : ILoadTransactionsAction
}
