/*
 * Tracks one exported file by FileId and export type, with its export status and a separate
 * loading state.
 */
using DorvoVan.Common;
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public record ExportStatusResult
{
    public Guid FileId { get; init; }
    public ExportType ExportType { get; init; }

    public ExportStatus Status { get; init; }

    public LoadingValue LoadingValue { get; init; }
}
