/*
 * Holds only the inputs for the MetaMask platform step: an injected loader for MetaMask onboarding
 * state, the partner provider, and the selected platform ids.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public partial class MetaMaskPlatforms : StatefulComponent
{
    [Inject]
    public required IStateLoader<MetaMaskOnboardingState> MetaMaskOnboardingState { get; set; }
    [Parameter]
    public required IPartnerProvider PartnerProvider { get; set; }
    /// <summary>
    /// Defaults to an empty immutable set, so the markup never sees null when the parent binds
    /// nothing.
    /// </summary>
    [Parameter]
    public IImmutableSet<int> SelectedPlatforms { get; set; } = ImmutableHashSet<int>.Empty;
}
