/*
 * Groups the cost basis, fiat value and capital gains figures for one transaction with a loading
 * state and an optional report impact.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record TransactionCapitalGainsModel
{
    public LoadingValue LoadingValue { get; init; }
    public TransactionCapitalGainsValueModel CostBasis { get; init; }
    public TransactionCapitalGainsValueModel FiatValue { get; init; }
    public TransactionCapitalGainsValueModel CapitalGains { get; init; }
    public BigDecimal? PotentialReportImpact { get; init; }
}
