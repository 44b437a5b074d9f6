/*
 * Describes a warning tied to a single platform account, with a count of consolidated warnings.
 * Its icon is fixed, and every other value comes from the initializer.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record EmptyPlatformAccountWarning : IWarning
{
    /// <summary>
    /// Nothing sets defaults here: Severity and DisplayType start at their enums' default values,
    /// and the strings start as null.
    /// </summary>
    public WarningSeverity Severity { get; init; }
    public DisplayType DisplayType { get; init; }
    public IconType IconType => IconType.EmptyPlatformAccountIcon;
    public string DisplayName { get; init; }
    public string Id { get; init; }

    public Guid PlatformAccountId { get; init; }
    public int ConsolidatedWarningCount { get; init; }
}
