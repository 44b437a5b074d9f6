/*
 * Fluxor effect for ReportUpdated actions that logs the change type and report id. It then hands
 * the action to the IReportUpdatedHandler whose Change equals the action's ChangeType, and only
 * logs when no such handler is registered.
 */
using DorvoVan.Messaging.ReportService;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Report.Realtime;

public class ReportUpdatedEffect : Effect<ReportUpdated>
{
    private readonly IEnumerable<IReportUpdatedHandler> _handlers;
    private readonly ILogger _logger;

    public ReportUpdatedEffect(IEnumerable<IReportUpdatedHandler> handlers, ILogger<ReportUpdatedEffect> logger)
    {
        _handlers = handlers;
        _logger = logger;
    }


    public override async Task HandleAsync(ReportUpdated action, IDispatcher dispatcher)
    {
        _logger.LogInformation($"[Realtime] - Event received for {nameof(ReportUpdated)} -> '{action.ChangeType.ToString()} for {action.ReportId}'");
        // At most one handler may exist per change type; a second match makes SingleOrDefault
        // throw.
        var handler = _handlers.SingleOrDefault(o => o.Change == action.ChangeType);

        if (handler is not null)
        {
            await handler.OnEventReceived(action, dispatcher);
        }
        else
        {
            _logger.LogInformation($"Handler not found for state update '{action.ChangeType}'");
        }
    }
}
