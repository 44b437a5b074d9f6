/*
 * Converts an export category from the report service into a local ReportDownloadCategory. The
 * category's number serves as both Id and display Order, and its description becomes Name. Two
 * private switches pick the icon type and the display type from that same number.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class ReportDownloadCategoryAdapter : IAdapter<ReportDownloadCategory, ExportCategoryEnumObject>
{
    public ReportDownloadCategory ToLocal(ExportCategoryEnumObject remote) => new()
    {
        Id = remote.Value.Value,
        Name = remote.Description,
        Order = remote.Value.Value,
        IconType = GetIconType(remote.Value.Value),
        DisplayType = GetDisplayType(remote.Value.Value)
    };

    public ExportCategoryEnumObject ToRemote(ReportDownloadCategory local)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Any number without its own arm falls back to DisplayType.Files, and that includes 50.
    /// </summary>
    private static DisplayType GetDisplayType(int category)
    {
        var displayType = category switch
        {
            10 => DisplayType.Balance,
            20 => DisplayType.Transactions,
            30 => DisplayType.TaxReports,
            40 => DisplayType.Positions,
            _ => DisplayType.Files
        };

        return displayType;
    }

    /// <summary>
    /// Unmatched numbers reuse the Balance icon. For example, 50 gives IconType.Raw with
    /// DisplayType.Files, while 60 gives IconType.Balance with DisplayType.Files.
    /// </summary>
    private static IconType GetIconType(int category)
    {
        var iconType = category switch
        {
            10 => IconType.Balance,
            20 => IconType.Transactions,
            30 => IconType.Reports,
            40 => IconType.Positions,
            50 => IconType.Raw,
            _ => IconType.Balance
        };
        return iconType;
    }
}
