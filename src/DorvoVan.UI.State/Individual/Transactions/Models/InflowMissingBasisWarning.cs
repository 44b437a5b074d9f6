/*
 * Record describing a warning for a non-income inflow that has no earlier basis. Its icon is
 * always the info circle, while severity, display type and name are set by whoever builds it. It
 * also stores the transaction it points to, the import and account ids, and the largest amount
 * missing.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;
using DorvoVan.Numerics;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

/// <summary>
///     Warning for receiving a non-income inflow with no previous transactions and no gift history.
/// </summary>
public record InflowMissingBasisWarning : IWarning
{
    public WarningSeverity Severity { get; init; }

    public DisplayType DisplayType { get; init; }

    public IconType IconType => IconType.InfoCircle;

    public string DisplayName { get; init; }

    public string Id { get; init; }

    public long TransactionId { get; init; }

    public DateTimeOffset? TransactionTimestamp { get; init; }

    public Guid? ImportDetailId { get; init; }

    public Guid? PlatformAccountId { get; init; }

    public bool IsFirstTx { get; init; }

    public BigDecimal MaxAmountMissing { get; init; }

    /// <summary>
    /// A default instance has TransactionId 0, so HasValue is false until a positive id is set.
    /// </summary>
    public bool HasValue => TransactionId > 0;
}
