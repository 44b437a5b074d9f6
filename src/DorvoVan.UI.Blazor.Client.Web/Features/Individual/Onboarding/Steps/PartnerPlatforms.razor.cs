/*
 * Lists the platforms a partner sync reported and lets the user toggle them during onboarding.
 * Each platform id in SyncResults is looked up in the injected platforms state, which supplies the
 * platform details. The partner's own platform id is passed on for exclusion. Toggles are sent as
 * Fluxor select or deselect actions, so this component never changes the selection itself.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Platforms.PlatformFilteringForm;
using DorvoVan.UI.Blazor.Components.Common.Platforms.PlatformPickerItem;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.DeselectPlatform;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SelectPlatform;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public partial class PartnerPlatforms : StatefulComponent
{
    [Inject]
    public required IStateLoader<PlatformsState> PlatformsState { get; set; }
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    [Parameter]
    public required IconType PartnerIcon { get; set; }
    [Parameter]
    public required LoadingValue LoadingValue { get; set; }
    [Parameter]
    public required IEnumerable<PartnerSyncResult> SyncResults { get; set; }
    [Parameter]
    public IImmutableSet<int> SelectedPlatforms { get; set; } = ImmutableHashSet<int>.Empty;
    [Parameter]
    public required IPartnerProvider PartnerProvider { get; set; }

    /// <summary>
    /// Drops results whose PlatformId is null or missing from the loaded dictionary, keeping
    /// SyncResults order. For example, ids [3, null, 9] with only 3 loaded yield one platform, and
    /// a duplicated id yields that platform twice.
    /// </summary>
    private IEnumerable<Platform> PlatformsFromPartner => SyncResults
        .Select(r => r.PlatformId)
        .Where(id => id is not null)
        .Where(id => PlatformsState.Value.Platforms.ContainsKey(id!.Value))
        .Select(id => PlatformsState.Value.Platforms[id!.Value]);

    /// <summary>
    /// Returns the first result for the id, or null when the platform has no sync result. It scans
    /// SyncResults linearly on every call.
    /// </summary>
    private PartnerSyncResult? ResultForPlatformId(int platformId) =>
        SyncResults.FirstOrDefault(r => r.PlatformId == platformId);

    private int? PartnerPlatformId => PartnerProvider.PartnerPlatformId();
    
    /// <summary>
    /// Excludes nothing when the provider returns no partner platform id; otherwise excludes
    /// exactly that one id.
    /// </summary>
    private IEnumerable<int> PlatformIdsToExclude => PartnerPlatformId is null ? [] : [PartnerPlatformId.Value];

    /// <summary>
    /// Each toggle dispatches exactly one action, select when the toggle is on and deselect when it
    /// is off, carrying the toggled platform id.
    /// </summary>
    private void OnToggle(ToggleEvent<int> evt)
    {
        if (evt.Toggled)
        {
            Dispatcher.Dispatch(new OnboardingSelectPlatformAction { PlatformId = evt.Value });
        }
        else
        {
            Dispatcher.Dispatch(new OnboardingDeselectPlatformAction { PlatformId = evt.Value });
        }
    }
}
