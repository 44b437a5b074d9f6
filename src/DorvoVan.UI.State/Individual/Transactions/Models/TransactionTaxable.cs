/*
 * Marks a transaction as taxable or not, with the LoadingValue that ILoadable requires.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record TransactionTaxable(bool Taxable) : ILoadable
{
    public LoadingValue LoadingValue { get; init; } = default!;
}
