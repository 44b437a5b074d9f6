/*
 * Stateful component that is injected with loaders for CoinStats onboarding state and platforms
 * state. It declares no logic of its own; both loaders are exposed as properties for rendering.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Extensions;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.CoinStatsStatusModal;

public partial class StatusGrid : StatefulComponent
{
    /// <summary>
    /// Set by dependency injection before the component is used; the null! initialiser only
    /// silences nullability warnings.
    /// </summary>
    [Inject]
    public IStateLoader<CoinStatsOnboardingState> CoinStatsOnboardingState { get; set; } = null!;
    /// <summary>
    /// Same injection rule as above, for the platforms state.
    /// </summary>
    [Inject]
    public IStateLoader<PlatformsState> PlatformsState { get; set; } = null!;

}
