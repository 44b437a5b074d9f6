/*
 * Converts an export status from the report service into the local ExportStatusResult. It keeps
 * the export file id and casts the remote export type and status onto the shared ExportType and
 * local ExportStatus enums.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using ExportStatus = DorvoVan.UI.State.Features.Individual.Report.Enums.ExportStatus;
using ExportType = DorvoVan.Common.ExportType;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class ExportStatusResultAdapter : IAdapter<ExportStatusResult, API.Clients.ReportService.ExportStatusResult>
{
    /// <summary>
    /// Each cast reads .Value and keeps its number. The remote and local enums must therefore give
    /// the same meaning to the same underlying values.
    /// </summary>
    public ExportStatusResult ToLocal(API.Clients.ReportService.ExportStatusResult remote) =>
        new()
        {
            FileId = remote.ExportFileId,
            ExportType = (ExportType)remote.ExportType.Value,
            Status = (ExportStatus)remote.Status.Value
        };

    public API.Clients.ReportService.ExportStatusResult ToRemote(ExportStatusResult local)
    {
        throw new NotImplementedException();
    }
}
