/*
 * Reports that fetching the taxable flag failed for one transaction.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;

public record LoadTaxableRequestFailedAction
{
    public required long TransactionId { get; init; }
}
