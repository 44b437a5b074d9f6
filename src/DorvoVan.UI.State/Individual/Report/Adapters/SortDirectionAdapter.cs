/*
 * Converts sort directions between the UI enum and the report-service SortOrder. Both conversions
 * reverse the direction, so a round trip returns the original value.
 */
using System;
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class
    SortDirectionAdapter : IAdapter<Common.Enums.SortDirection,
    API.Clients.ReportService.SortOrder>
{
    public Common.Enums.SortDirection ToLocal(API.Clients.ReportService.SortOrder remote)
    {
        // For example, remote Ascending becomes local Descending. Any value outside the two named
        // members throws ArgumentOutOfRangeException.
        return remote switch
        {
            API.Clients.ReportService.SortOrder.Ascending =>
                Common.Enums.SortDirection.Descending,
            API.Clients.ReportService.SortOrder.Descending =>
                Common.Enums.SortDirection.Ascending,
            _ => throw new ArgumentOutOfRangeException(nameof(remote), remote, null)
        };
    }

    public API.Clients.ReportService.SortOrder ToRemote(Common.Enums.SortDirection local)
    {
        // Local Ascending is sent as remote Descending, mirroring ToLocal, and unknown values
        // throw the same way.
        return local switch
        {
            Common.Enums.SortDirection.Ascending =>
                API.Clients.ReportService.SortOrder.Descending,
            Common.Enums.SortDirection.Descending =>
                API.Clients.ReportService.SortOrder.Ascending,
            _ => throw new ArgumentOutOfRangeException(nameof(local), local, null)
        };
    }
}
