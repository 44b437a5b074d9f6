/*
 * Carries the transaction id and two opt-in flags, both off by default.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.TransactionDetailsModal;

public record TransactionDetailsParameters(
    long TransactionId,
    bool EnableTransactionNotes = false,
    bool EnablePortfolioData = false
);
