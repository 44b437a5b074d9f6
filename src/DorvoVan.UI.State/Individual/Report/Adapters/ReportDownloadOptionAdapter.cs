/*
 * Maps a report-service ExportOption into the UI's ReportDownloadOption model. The id and name
 * come from the remote ExportType, and its nested type options are copied into a local list.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class ReportDownloadOptionAdapter
    : IAdapter<ReportDownloadOption, global::DorvoVan.UI.API.Clients.ReportService.ExportOption>
{
    public ReportDownloadOption ToLocal(
        global::DorvoVan.UI.API.Clients.ReportService.ExportOption remote)
    {
        // IconUrl is always left null. When ExportTypeOptions is null, ExportOptions stays null
        // rather than becoming an empty list. Otherwise each option's Value.Value and Description
        // become a local ExportOption.
        return new ReportDownloadOption
        {
            Id = remote.ExportType.Value.Value,
            Name = remote.ExportType.Description,
            Description = remote.Description,
            IconUrl = null,
            GuideUrl = remote.GuideUrl,
            CanConsolidate = remote.CanConsolidate,
            ExportOptions = remote.ExportTypeOptions?.Select(o => new DorvoVan.UI.State.Features.Individual.Report.Models.ExportOption { Value = o.Value.Value, DisplayName = o.Description }).ToImmutableList() ?? null
        };
    }

    public global::DorvoVan.UI.API.Clients.ReportService.ExportOption ToRemote(
        ReportDownloadOption local)
    {
        throw new NotImplementedException();
    }
}
