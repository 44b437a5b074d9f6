/*
 * Marks the loaded Review results, which LoadReviewTransactionsReducer stores in ReviewState.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;

public record LoadReviewTransactionsAction : LoadTransactionsActionBase;
