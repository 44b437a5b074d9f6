/*
 * Describes a warning about an import limitation that carries a message and a help guide URL. Its
 * icon is fixed, and the other values are supplied when it is created.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record ImportLimitationWarning : IWarning
{
    /// <summary>
    /// Fields that are not initialized keep their enum defaults or null strings.
    /// </summary>
    public WarningSeverity Severity { get; init; }
    public DisplayType DisplayType { get; init; }
    public IconType IconType => IconType.ImportLimitationIcon;
    public string DisplayName { get; init; }
    public string Id { get; init; }

    public string Message { get; init; }
    public string HelpGuideUrl { get; init; }
}
