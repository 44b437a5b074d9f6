/*
 * Warning record implementing IWarning that carries a count of deposit transactions for review;
 * severity, display type, name and id are set on construction, while the icon is fixed.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record ReviewDepositsWarning : IWarning
{
    public WarningSeverity Severity { get; init; }

    public DisplayType DisplayType { get; init; }

    /// <summary>
    /// Computed on each read, so every instance reports the exclamation icon and no initializer can
    /// change it.
    /// </summary>
    public IconType IconType => IconType.Exclamation;

    public string DisplayName { get; init; }

    public string Id { get; init; }

    public int DepositTxCount { get; init; } = 0;
}
