/*
 * Review tabs: all transactions, or only transactions with warnings.
 */
namespace DorvoVan.UI.State.Features.Individual.Review.Enums;

public enum ReviewTab
{
    AllTransactions,
    WarningTransactions
}
