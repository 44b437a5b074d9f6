/*
 * Handles the realtime event that asset holdings generation is under way. It logs the event's
 * sequence id and dispatches a status change to InProgress carrying that id. It consults no state
 * or page, so each such event, however old its sequence id, moves the status to InProgress.
 */
using Fluxor;
using DorvoVan.Messaging.ReportService.AssetHoldings;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SetPortfolioProjectionStatus;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Realtime;

public class AssetHoldingsGenerationInProgressEffect : Fluxor.Effect<AssetHoldingsGenerationInProgress>
{
    private readonly ILogger<AssetHoldingsGenerationInProgressEffect> _logger;

    public AssetHoldingsGenerationInProgressEffect(ILogger<AssetHoldingsGenerationInProgressEffect> logger)
    {
        this._logger = logger;
    }

    public override Task HandleAsync(AssetHoldingsGenerationInProgress action, IDispatcher dispatcher)
    {
        _logger.LogInformation($"[Realtime] - Event received for AssetHoldingsGenerationInProgress - {action.SequenceId}");
        dispatcher.Dispatch(new SetPortfolioProjectionStatusAction(PortfolioProjectionStatus.InProgress, action.SequenceId));
        return Task.CompletedTask;
    }
}
