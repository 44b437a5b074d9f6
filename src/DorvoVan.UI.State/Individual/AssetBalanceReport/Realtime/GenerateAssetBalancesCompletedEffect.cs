/*
 * Reacts to a realtime notification that asset balance generation has finished by reloading the
 * currently selected balance report. It does this only while the user is on the asset balance
 * report page. The selected asset and account are read from the report state when the event is
 * handled, then passed unchanged in a select action.
 */
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SelectBalanceReport;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Realtime;

public class GenerateAssetBalancesCompletedEffect: Effect<GenerateAssetBalancesCompleted>
{
    private readonly NavigationManager _navigationManager;
    private readonly IState<AssetBalanceReportState> _assetBalanceReportState;
    private readonly ILogger<GenerateAssetBalancesCompletedEffect> _logger;

    public GenerateAssetBalancesCompletedEffect(
      NavigationManager navigationManager,
      IState<AssetBalanceReportState> assetBalanceReportState, 
      ILogger<GenerateAssetBalancesCompletedEffect> logger) : base()
    {
        _navigationManager = navigationManager;
        _assetBalanceReportState = assetBalanceReportState;
        this._logger = logger;
    }

    public override Task HandleAsync(GenerateAssetBalancesCompleted action, IDispatcher dispatcher)
    {
        _logger.LogInformation("[Realtime] - Event received for GenerateAssetBalancesCompleted");

         // fetch the current page name
        var currentPage = _navigationManager.Uri
            .Replace(_navigationManager.BaseUri, "/").Split("?").FirstOrDefault();

        // Plain string equality, so a trailing slash or a difference in letter case does not count
        // as the report page.
        var isOnCorrectPage = currentPage == "/individual/asset-balance-report";
        var selectedAssetId = _assetBalanceReportState.Value.SelectedAssetId;
        var selectedAccountId = _assetBalanceReportState.Value.SelectedAccountId;

        if (isOnCorrectPage)
        {
            dispatcher.Dispatch(new SelectBalanceReportAction(selectedAssetId, selectedAccountId));
        }

        // The dispatch is synchronous, so the handler has nothing to await.
        return Task.CompletedTask;
    }
}
