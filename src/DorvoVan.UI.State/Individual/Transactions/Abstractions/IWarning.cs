/*
 * Warning shape with a severity, display and icon types, a display name and a string id.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;

public interface IWarning
{
    WarningSeverity Severity { get; }
    DisplayType DisplayType { get; }
    IconType IconType { get; }
    string DisplayName { get; }
    string Id { get; }
}
