/*
 * Optional gain and income amounts kept together as an immutable record.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Models
{
    public record TransactionPortfolioData
    {
        public double? Gain { get; init; }
        public double? Income { get; init; }
    }
}
