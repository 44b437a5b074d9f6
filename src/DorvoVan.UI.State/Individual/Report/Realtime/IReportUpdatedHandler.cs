/*
 * A handler tied to one data change type that reacts to report-updated events through a Fluxor
 * dispatcher.
 */
using DorvoVan.Common.Enums;
using DorvoVan.Messaging.ReportService;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Report.Realtime;

public interface IReportUpdatedHandler
{
    DataChangeType Change { get; }
    Task OnEventReceived(ReportUpdated @event, IDispatcher dispatcher);
}
