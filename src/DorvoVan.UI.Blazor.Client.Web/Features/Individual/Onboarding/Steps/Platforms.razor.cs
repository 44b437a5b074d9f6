/*
 * Drives the general platform-selection step of onboarding. It shows the current selection, hides
 * the partner's own platform when the provider returns one, and adjusts the header to match.
 * Selection changes and moving on are both sent as Fluxor actions.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Platforms.PlatformFilteringForm;
using DorvoVan.UI.Blazor.Client.Web.Common.Platforms.RequestPlatformIntegration;
using DorvoVan.UI.Blazor.Components.Common.Platforms.PlatformPickerItem;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.DeselectPlatform;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SelectPlatform;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public partial class Platforms : ComponentBase
{
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;
    [Parameter]
    public IImmutableSet<int> SelectedPlatforms { get; set; } = ImmutableHashSet<int>.Empty;
    [Parameter]
    public IPartnerProvider PartnerProvider { get; set; } = null!;
    
    private int? PartnerPlatformId => PartnerProvider.PartnerPlatformId();
    
    private IEnumerable<int> PlatformIdsToExclude => PartnerPlatformId is null ? [] : [PartnerPlatformId.Value];
    
    /// <summary>
    /// Uses the "other platforms" wording exactly when a partner platform id exists, matching the
    /// case in which PlatformIdsToExclude is non-empty.
    /// </summary>
    private string HeaderText => PartnerPlatformId != null ? "Which other platforms have you used?" : "Which platforms have you used?";

    /// <summary>
    /// Dispatches the nested Request type of the to-next-step action, not the action type itself
    /// that Voyager dispatches.
    /// </summary>
    private void ToNextStep()
    {
        Dispatcher.Dispatch(new OnboardingToNextStepAction.Request());
    }

    /// <summary>
    /// Select and deselect mirror PartnerPlatforms, so both steps update the same onboarding
    /// selection through the store.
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
