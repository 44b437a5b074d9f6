/*
 * Modal that reports a bool result and offers a way to the import page. Dismissing it records
 * false as the result. Taking the import route navigates first and then closes the modal with
 * false.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Fluxor;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.CoinStatsStatusModal;

public partial class CoinStatsStatusModal : ModalBase<bool>
{
    [Inject]
    public required NavigationManager Navigator { get; set; }
    [Inject]
    public required IModalService ModalService { get; set; }

    /// <summary>
    /// Called by the modal base when the dialog is dismissed, so a plain close always yields false.
    /// </summary>
    public override void OnClose()
    {
        SetResult(false);
    }

    private void GoToImportPage()
    {
        Navigator.NavigateTo("/individual/import");
        // The close runs on a thread-pool task that is not awaited, so this method returns right
        // after starting navigation.
        _ = Task.Run(() => ModalService.Close(false));
    }
}
