/*
 * Maps time zones between the report-service shape and the state model: remote Id becomes local
 * Value and remote DisplayName becomes local Name, and back again.
 */
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using TimeZone = DorvoVan.UI.API.Clients.ReportService.TimeZone;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;

public class TimeZoneAdapter : IAdapter<Models.TimeZone, TimeZone>
{
    public Models.TimeZone ToLocal(TimeZone remote) =>
        new()
        {
            Name = remote.DisplayName,
            Value = remote.Id
        };

    public TimeZone ToRemote(Models.TimeZone local) =>
        new()
        {
            Id = local.Value,
            DisplayName = local.Name
        };
}
