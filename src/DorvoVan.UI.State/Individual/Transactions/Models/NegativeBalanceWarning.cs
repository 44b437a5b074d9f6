/*
 * Warning record whose severity, display type, icon and display name are fixed values.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record NegativeBalanceWarning : IWarning
{
    public WarningSeverity Severity => WarningSeverity.Medium;

    public DisplayType DisplayType => DisplayType.NotSet;

    public IconType IconType => IconType.MediumStack;

    public string DisplayName => "Negative Balance Detected";

    /// <summary>
    /// Record equality compares only Id, because the other members are computed and have no backing
    /// fields.
    /// </summary>
    public string Id { get; init; }
}
