/*
 * Request shape carrying transaction filters and a sort direction. Its init accessors fix both
 * once the object has been initialised.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;

public interface ILoadTransactionFiltersActionRequest
{
    public TransactionFilters TransactionFilters { get; init; }
    public SortDirection SortDirection { get; init; }
}
