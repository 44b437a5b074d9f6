/*
 * Code-behind for a fixed popup at the bottom-left of the page that can open the full-screen
 * assistance modal or hide itself. Its visibility comes from ExpertReviewInfoVisible in the loaded
 * transaction warnings state. HidePopup does not touch the CSS directly, so the popup fades out
 * only when that flag in the store becomes false.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.AssistanceModal;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.HideExpertReviewPopup;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components;

public partial class AssistancePopup : StatefulComponent
{
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    /// <summary>
    /// Opens the modal with full-screen options; the bool result type is not read here.
    /// </summary>
    private void OpenModal() => ModalService.Show<AssistanceModal, bool>(DefaultOptions.FullScreen);

    /// <summary>
    /// Dispatches the action and leaves the visibility change to the store's handling of it.
    /// </summary>
    private void HidePopup() => Dispatcher.Dispatch(new HideExpertReviewPopupAction());

    private string WrapperClasses => $"fixed bottom-0 left-8 bg-neutral-1100 w-[300px] rounded-t-md py-2.5 px-4 transition-opacity {AnimationDuration.Regular} ease-in-out {VisibilityClass}";

    /// <summary>
    /// Opacity with a transition animates the fade, and pointer-events-none keeps the hidden popup
    /// from catching clicks.
    /// </summary>
    private string VisibilityClass =>
        TransactionWarningsState.Value.ExpertReviewInfoVisible ? "opacity-100 pointer-events-auto" : "opacity-0 pointer-events-none";
}
