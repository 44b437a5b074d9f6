/*
 * Turns a remote calculation method into the local CalculationMethod model. Its ToString text
 * becomes Name, and Convert.ToInt32 of the same value becomes Value.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class ReportCalculationMethodAdapter : IAdapter<CalculationMethod, API.Clients.ReportService.CalculationMethod>
{
    public CalculationMethod ToLocal(API.Clients.ReportService.CalculationMethod remote) =>
        new()
        {
            Name = remote.ToString(),
            Value = Convert.ToInt32(remote)
        };

    public API.Clients.ReportService.CalculationMethod ToRemote(CalculationMethod local)
    {
        throw new NotImplementedException();
    }
}
