/*
 * Shows one asset's missing cost basis panel for a transaction. On init it dispatches a request to
 * load the asset's minimum source balance. WarningsForAssetLoaded turns true once the warnings
 * store holds a Loaded entry for the asset. GoToTroubleshootingPage navigates to the
 * troubleshooting page with the asset preselected and then closes the modal. ShowHelpGuideUrl is
 * true when the current URI already contains that page's path.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMinSourceAssetBalance;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.MissingCostBasis;

public partial class MissingCostBasisPanel : StatefulComponent
{
    [Inject]
    public required IState<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Inject]
    public required NavigationManager Navigator { get; set; }

    [Inject]
    public required IModalService ModalService { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Parameter]
    public required string AssetId { get; set; }

    [Parameter]
    public required Transaction Transaction { get; set; }

    private bool ShowHelpGuideUrl => Navigator.Uri.Contains("/individual/missing-basis-troubleshooting");
    private long TransactionId => Transaction.Id;
    
    /// <summary>
    /// The ContainsKey check runs first so the indexer is only reached for an asset that has an
    /// entry.
    /// </summary>
    private bool WarningsForAssetLoaded =>
        TransactionWarningsState.Value.AmountMissingByAssetId.ContainsKey(AssetId) &&
        TransactionWarningsState.Value.AmountMissingByAssetId[AssetId].LoadingValue == LoadingValue.Loaded;

    private void GoToTroubleshootingPage()
    {
        Navigator.NavigateTo($"/individual/missing-basis-troubleshooting?InitialAssetId={AssetId}");
        
        // Close runs on the thread pool and is not awaited, so this method returns right after
        // starting navigation.
        _ = Task.Run(() => ModalService.Close(false));
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // Dispatched once per component instance, for the AssetId it was given.
        Dispatcher.Dispatch(new LoadMinSourceAssetBalanceRequestAction(AssetId));
    }
}
