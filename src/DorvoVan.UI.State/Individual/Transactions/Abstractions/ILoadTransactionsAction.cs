/*
 * Action shape for loading transactions. It carries the ids to load, server pagination, filters,
 * and whether balance report entries are loaded as well. Init-only members keep it fixed after
 * creation.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;

public interface ILoadTransactionsAction
{
    public IImmutableList<long> TransactionIds { get; init; }
    public ServerPaginationDetails ServerPaginationDetails { get; init; }
    public TransactionFilters TransactionFilters { get; init; }
    public bool LoadBalanceReportEntries { get; init; }
}
