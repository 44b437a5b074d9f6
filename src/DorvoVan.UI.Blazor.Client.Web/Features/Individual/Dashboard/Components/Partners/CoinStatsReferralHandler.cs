/*
 * Shows a status modal once, after render, when the onboarding sync state has loaded and holds at
 * least one result. It renders no markup of its own and acts only through its lifecycle hook.
 */
using System.Linq;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.CoinStatsStatusModal;
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.Partners;

public class CoinStatsReferralHandler : StatefulComponent
{
    [Inject] public IStateLoader<CoinStatsOnboardingState> CoinStatsOnboardingState { get; set; } = null!;
    [Inject] public IModalService ModalService { get; set; } = null!;

    /// <summary>
    /// Guard kept per instance. If the parent stops rendering this component and later renders it
    /// again, the fresh instance starts at false and can show the modal again.
    /// </summary>
    private bool _statusModalShown;

    /// <summary>
    /// The check runs after every render, but the modal is requested only once, the first time
    /// results are present.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

        if (!_statusModalShown && CoinStatsOnboardingState.Value.LoadingValue is LoadingValue.Loaded && CoinStatsOnboardingState.Value.SyncResults.Any())
        {
            // The flag is set before Show, so a render caused by the modal opening cannot pass the
            // check a second time.
            _statusModalShown = true;
            ModalService.Show<CoinStatsStatusModal, bool>(new ModalOptions { Width = "w-2/3 sm:w-[400px] md:w-[595px]" });
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    }
}
