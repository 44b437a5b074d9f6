/*
 * Carries new review-warnings filters and sort, plus the base query options.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.SetReviewWarningsQuery;

public record SetReviewWarningsQueryAction : SetQueryActionBase;
