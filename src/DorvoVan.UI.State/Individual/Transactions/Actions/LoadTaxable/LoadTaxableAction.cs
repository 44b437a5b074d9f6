/*
 * Carries a fetched taxable flag for one transaction back into state.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;

public record LoadTaxableAction
{
    public required long TransactionId { get; init; }
    public required bool Taxable { get; init; }
}
