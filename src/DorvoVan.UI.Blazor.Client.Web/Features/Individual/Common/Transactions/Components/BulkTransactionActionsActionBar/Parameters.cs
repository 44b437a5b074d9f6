/*
 * Positional record bundling transaction filters, a total item count that may be null, and a sort
 * direction.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.BulkTransactionActionsActionBar;

public record Parameters(TransactionFilters TransactionFilters, int? TotalItemCount, SortDirection SortDirection);
