/*
 * Wraps an optional amount that counts as existing only when set and non-zero.
 */
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record TransactionCapitalGainsValueModel
{
    public BigDecimal? Value { get; init; }

    public bool Exists => Value is not null && Value != BigDecimal.Zero;
}
