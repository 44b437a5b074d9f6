/*
 * Describes one downloadable report that can be sorted by name and mapped to an ExportType by
 * casting its Id.
 */
using System;
using System.Collections.Immutable;
using DorvoVan.Common;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public record ReportDownloadOption :
    IDisplayable,
    ILoadable,
    IComparable<ReportDownloadOption>
{
    public int Id { get; init; }

    public string Name { get; init; }

    public string Description { get; init; }

    public string IconUrl { get; init; }

    public bool CanConsolidate { get; init; }

    public string GuideUrl { get; init; } = string.Empty;

    public ImmutableList<ExportOption> ExportOptions { get; init; } = ImmutableList<ExportOption>.Empty;

    public int CompareTo(ReportDownloadOption? other)
    {
        // Null sorts before any instance.
        if (other is null) return 1;

        // Uses culture-sensitive string comparison and throws when this Name is null.
        return Name.CompareTo(other.Name);
    }

    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    /// A direct cast, so an Id with no enum member still yields that number.
    /// </summary>
    public ExportType ExportType => (ExportType)Id;

    /// <summary>
    /// True for Ids 101 through 105 inclusive, e.g. 103 gives true and 106 false.
    /// </summary>
    public bool IsTaxSoftwareDownload => (int)ExportType is >= 101 and <= 105;
}
