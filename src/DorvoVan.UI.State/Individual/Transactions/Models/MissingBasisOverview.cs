using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

/// <summary>
///     Info about missing basis.
/// </summary>
public record MissingBasisOverview
{
    /// <summary>
    ///     Total value of MB.
    /// </summary>
    public BigDecimal? Total { get; init; }

    /// <summary>
    ///     Total value of MB if MB being resolved.
    /// </summary>
    public BigDecimal? PotentialImpact { get; init; }

    /// <summary>
    ///     The timestamp of the first disposal that caused missing basis.
    /// </summary>
    public DateTimeOffset? FirstDisposalDate { get; init; }

    /// <summary>
    ///     TransactionID of the first disposal that caused missing basis.
    /// </summary>
    public long? FirstDisposalTransactionId { get; init; }

    /// <summary>
    ///     The loading value.
    /// </summary>
    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    /// Needs both a date and a positive id; a null id compares false, so a partial overview reports
    /// no value.
    /// </summary>
    public bool HasValue => FirstDisposalDate.HasValue && FirstDisposalTransactionId > 0;
}
