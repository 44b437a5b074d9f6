/*
 * Handles the realtime failure event for asset holdings generation. It logs the event and sets the
 * portfolio projection status to Failed, tagged with the event's sequence id. It reads no state
 * and does not check the current page, so each failure event updates the status.
 */
using Fluxor;
using DorvoVan.Messaging.ReportService.AssetHoldings;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SetPortfolioProjectionStatus;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Realtime;

public class AssetHoldingsGenerationFailedEffect : Fluxor.Effect<AssetHoldingsGenerationFailed>
{
    private readonly ILogger<AssetHoldingsGenerationFailedEffect> _logger;

    public AssetHoldingsGenerationFailedEffect(ILogger<AssetHoldingsGenerationFailedEffect> logger)
    {
        this._logger = logger;
    }

    public override Task HandleAsync(AssetHoldingsGenerationFailed action, IDispatcher dispatcher)
    {
        _logger.LogInformation($"[Realtime] - Event received for AssetHoldingsGenerationFailed");
        // The sequence id is passed along unchanged, and no comparison with the stored one is made
        // first.
        dispatcher.Dispatch(new SetPortfolioProjectionStatusAction(PortfolioProjectionStatus.Failed, action.SequenceId));
        return Task.CompletedTask;
    }
}
