/*
 * Marks a finished load of review-warnings transactions, with no members beyond its base.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.LoadReviewWarningsTransactions;

public record LoadReviewWarningsTransactionsAction : LoadTransactionsActionBase;
