/*
 * Fluxor effect that runs for each dispatched ExportChanged action and passes it to every
 * registered IExportChangedHandler in turn. Each handler is awaited before the next starts, so an
 * exception from one propagates and the later handlers do not run.
 */
using DorvoVan.Messaging.ReportService.Export;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Report.Realtime;

public class ExportChangedEffect : Effect<ExportChanged>
{
    private readonly IEnumerable<IExportChangedHandler> _handlers;

    public ExportChangedEffect(IEnumerable<IExportChangedHandler> handlers)
    {
        _handlers = handlers;
    }

    public override async Task HandleAsync(ExportChanged action, IDispatcher dispatcher)
    {
        foreach (var handler in _handlers)
        {
            await handler.OnEventReceived(action, dispatcher);
        }
    }
}
