/*
 * Asks for the taxable flag of the given transaction to be fetched.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;

public record LoadTaxableRequestAction
{
    public required Transaction Transaction { get; init; }
}
