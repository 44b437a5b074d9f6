/*
 * Warning record tied to one platform account. All of its values are set at creation except the
 * icon, which is fixed to the disclosure-button icon for every instance.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record UnmappedTransactionsWarning : IWarning
{
    public WarningSeverity Severity { get; init; }
    public DisplayType DisplayType { get; init; }
    public IconType IconType => CommonIcons.Disclosure.Button;
    public string DisplayName { get; init; }
    public string Id { get; init; }
    public Guid PlatformAccountId { get; init; }
}
