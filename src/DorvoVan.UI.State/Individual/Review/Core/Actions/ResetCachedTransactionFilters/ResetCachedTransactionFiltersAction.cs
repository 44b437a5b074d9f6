/*
 * Carries no data; dispatching it clears the cached Review filters and sort.
 */
namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.ResetCachedTransactionFilters;

public record ResetCachedTransactionFiltersAction
{
}
