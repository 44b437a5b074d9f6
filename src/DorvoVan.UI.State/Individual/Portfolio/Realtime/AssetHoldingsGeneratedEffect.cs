/*
 * Reacts to the realtime event that asset holdings were generated. It compares the event's
 * sequence id with the one stored in PortfolioState and works out whether the browser is on the
 * portfolio page. Only when both hold does it silently reload the holdings the page already shows.
 * Whatever the outcome, it then marks the projection status Completed with the event's sequence
 * id.
 */
using Fluxor;
using DorvoVan.Messaging.ReportService.AssetHoldings;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SetPortfolioProjectionStatus;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;
using System.Linq;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Realtime;

public class AssetHoldingsGeneratedEffect : Fluxor.Effect<AssetHoldingsGenerated>
{
    private readonly ILogger<AssetHoldingsGeneratedEffect> _logger;
    private readonly IState<PortfolioState> _portfolioState;
    private readonly NavigationManager _navigationManager;

    public AssetHoldingsGeneratedEffect(ILogger<AssetHoldingsGeneratedEffect> logger,
        IState<PortfolioState> portfolioState,
        NavigationManager navigationManager
    )
    {
        this._logger = logger;
        this._portfolioState = portfolioState;
        this._navigationManager = navigationManager;
    }

    public override Task HandleAsync(AssetHoldingsGenerated action, IDispatcher dispatcher)
    {
        _logger.LogInformation($"[Realtime] - Event received for AssetHoldingsGenerated - {action.SequenceId}");
        var lastSequenceId = _portfolioState.Value.AssetHoldings.SequenceId;
        // Strictly greater: an event whose sequence id equals or precedes the stored one never
        // triggers a reload.
        var hasNewAssetHoldings = action.SequenceId > lastSequenceId;

        // BaseUri ends with a slash, so swapping it for "/" gives a root-relative path, and the
        // split drops any query. For example, BaseUri plus individual/portfolio?tab=1 becomes
        // /individual/portfolio?tab=1, which reduces to /individual/portfolio.
        var currentPath = _navigationManager.Uri.Replace(_navigationManager.BaseUri, "/").Split("?").FirstOrDefault();
        var isOnPortfolio = currentPath == "/individual/portfolio";

        if (isOnPortfolio)
        {
            if (hasNewAssetHoldings)
            {
                // Starts at index 0 and asks for as many items as Entries holds now, so the reload
                // covers exactly the rows already listed, for the same selected asset and account.
                // With 25 loaded entries, items 0 to 24 are requested again.
                dispatcher.Dispatch(new LoadAssetHoldingsRequestAction
                {
                    Asset = _portfolioState.Value.AssetHoldings.SelectedAsset,
                    PlatformAccountId = _portfolioState.Value.AssetHoldings.SelectedAccountId,
                    StartIndex = 0,
                    ItemCount = _portfolioState.Value.AssetHoldings.Entries.Count,
                    SilentLoad = true,
                    ClearItems = false
                });
            }
        }

        // Dispatched on every event, even off the portfolio page or when the sequence id is not
        // newer, so the status always follows the latest event received.
        dispatcher.Dispatch(new SetPortfolioProjectionStatusAction(PortfolioProjectionStatus.Completed, action.SequenceId));

        return Task.CompletedTask;
    }
}
