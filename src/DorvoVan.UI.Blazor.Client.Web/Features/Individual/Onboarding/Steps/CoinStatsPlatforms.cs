/*
 * Renders the CoinStats step of individual onboarding by handing a shared PartnerPlatforms
 * component four things: the CoinStats icon, the partner provider and selected platform ids from
 * the parent, and the loading value and sync results from the CoinStats onboarding state store.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using FluentValidation.TestHelper;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.Logging;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public class CoinStatsPlatforms : StatefulComponent
{
    #region Inject
    /// <summary>
    /// Injected loader for the CoinStats onboarding state; its Value supplies the loading value and
    /// sync results passed down on each render.
    /// </summary>
    [Inject] public IStateLoader<CoinStatsOnboardingState> CoinStatsOnboardingState { get; set; } = null!;
    #endregion

    #region Parameters
    [Parameter] public required IPartnerProvider PartnerProvider { get; set; }
    /// <summary>
    /// Ids of the platforms already chosen; defaults to an empty immutable set, so an omitted
    /// parameter still passes an empty set rather than null.
    /// </summary>
    [Parameter] public IImmutableSet<int> SelectedPlatforms { get; set; } = ImmutableHashSet<int>.Empty;
    #endregion
    
    /// <summary>
    /// Reads the state Value at render time, so each render forwards whatever LoadingValue and
    /// SyncResults the store holds at that moment.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        {
            __builder.OpenComponent<PartnerPlatforms>(0);
            __builder.AddComponentParameter(1, "PartnerIcon", IconType.CoinStats);
            __builder.AddComponentParameter(2, "PartnerProvider", PartnerProvider);
            __builder.AddComponentParameter(3, "LoadingValue", CoinStatsOnboardingState.Value.LoadingValue);
            __builder.AddComponentParameter(4, "SyncResults", CoinStatsOnboardingState.Value.SyncResults);
            __builder.AddComponentParameter(5, "SelectedPlatforms", SelectedPlatforms);
            __builder.CloseComponent();
        }
    }
}
