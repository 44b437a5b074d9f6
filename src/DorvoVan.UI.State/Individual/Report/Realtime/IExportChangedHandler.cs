/*
 * Reacts asynchronously to an ExportChanged event and is given a Fluxor dispatcher for dispatching
 * actions.
 */
using DorvoVan.Messaging.ReportService.Export;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Realtime;

public interface IExportChangedHandler
{
    Task OnEventReceived(ExportChanged @event, IDispatcher dispatcher);
}
