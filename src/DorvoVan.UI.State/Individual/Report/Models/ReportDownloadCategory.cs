/*
 * Describes one download category, with defaults of order 10, a document icon and the default
 * display type unless set.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public record ReportDownloadCategory : IDisplayable
{
    public int Id { get; init; }

    public string Name { get; init; }

    public int Order { get; init; } = 10;

    public IconType IconType { get; init; } = IconType.Document;

    public DisplayType DisplayType { get; init; } = DisplayType.Default;
}
