using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public partial class PlatformPurpose : StatefulComponent
{
    [Inject]
    public required IState<OnboardingState> OnboardingState { get; set; }
}
