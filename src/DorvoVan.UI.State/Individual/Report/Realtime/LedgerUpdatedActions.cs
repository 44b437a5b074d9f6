/*
 * Two Fluxor effects route ledger update results to handlers: LedgerUpdateSuccessEffect takes
 * LedgerUpdateSuccess and LedgerUpdatedFailedEffect takes LedgerUpdateFailed. Each logs the
 * incoming update type and picks the registered handler whose LedgerUpdateType equals the
 * action's. It then awaits that handler with the dispatcher, so the handler can dispatch follow-up
 * actions. Only one handler per update type runs, and when none matches the event is only logged.
 */
using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.Report.Realtime;

public class LedgerUpdateSuccessEffect : Effect<LedgerUpdateSuccess>
{
    private readonly IEnumerable<ILedgerUpdatedSuccessHandler> _handlers;
    private readonly ILogger<LedgerUpdateSuccessEffect> _logger;
    private readonly IState<TransactionWarningsState> _transactionWarningState;

    public LedgerUpdateSuccessEffect(IEnumerable<ILedgerUpdatedSuccessHandler> handlers, ILogger<LedgerUpdateSuccessEffect> logger, IState<TransactionWarningsState> transactionWarningState)
    {
        _handlers = handlers;
        _logger = logger;
        _transactionWarningState = transactionWarningState;
    }

    public override async Task HandleAsync(LedgerUpdateSuccess action, IDispatcher dispatcher)
    {
        _logger.LogInformation("[Realtime] - Event received for {LedgerUpdateSuccessName} -> '{S}", nameof(LedgerUpdateSuccess), action.LedgerUpdateType.ToString());
        // SingleOrDefault allows at most one handler per update type: two matches throw
        // InvalidOperationException out of this effect, while zero matches yield null and reach
        // the log branch below.
        var handler = _handlers.SingleOrDefault(o => o.LedgerUpdateType == action.LedgerUpdateType);

        if (handler is not null)
        {
            await handler.OnEventReceived(action, dispatcher);
        }
        else
        {
            _logger.LogInformation("[Realtime] - Handler not found for state update '{ActionLedgerUpdateType}'", action.LedgerUpdateType);
        }
    }
}

public class LedgerUpdatedFailedEffect : Effect<LedgerUpdateFailed>
{
    private readonly IEnumerable<ILedgerUpdatedFailureHandler> _handlers;
    private readonly ILogger<LedgerUpdatedFailedEffect> _logger;

    public LedgerUpdatedFailedEffect(IEnumerable<ILedgerUpdatedFailureHandler> handlers, ILogger<LedgerUpdatedFailedEffect> logger)
    {
        _handlers = handlers;
        _logger = logger;
    }

    public override async Task HandleAsync(LedgerUpdateFailed action, IDispatcher dispatcher)
    {
        _logger.LogInformation("[Realtime] - Event received for {LedgerUpdatedFailedName} -> '{S}", nameof(LedgerUpdateFailed), action.LedgerUpdateType.ToString());
        // Same lookup rule as the success effect: duplicate handlers for one update type throw,
        // and a missing handler is only logged.
        var handler = _handlers.SingleOrDefault(o => o.LedgerUpdateType == action.LedgerUpdateType);

        if (handler is not null)
        {
            await handler.OnEventReceived(action, dispatcher);
        }
        else
        {
            _logger.LogInformation("[Realtime] - Handler not found for state update '{ActionLedgerUpdateType}'", action.LedgerUpdateType);
        }
    }
}
