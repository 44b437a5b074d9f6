/*
 * Defines the shared step descriptors that the onboarding flow moves through. Each descriptor
 * fixes its step type and display name, shows next and previous navigation as an icon or a button,
 * and says whether a header or illustration appears. They are single static instances, so
 * OnboardingState.Empty and any step list built from them reuse the same objects.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Store;

internal static class Steps
{
    /// <summary>
    /// Sets no PreviousStepDisplayType, unlike every other step, and is the only step that turns
    /// the illustration on.
    /// </summary>
    internal static readonly Step WelcomeStep = new Step
    {
        Type = StepType.Welcome,
        NextStepDisplayType = NavigationDisplayType.Icon,
        Name = "Welcome",
        ShowHeader = false,
        ShowIllustration = true
    };

    internal static readonly Step CountryStep = new Step
    {
        Type = StepType.Country,
        NextStepDisplayType = NavigationDisplayType.Icon,
        PreviousStepDisplayType = NavigationDisplayType.Icon,
        Name = "Country",
        ShowIllustration = false
    };

    /// <summary>
    /// Shows next navigation as a button; every other step uses an icon.
    /// </summary>
    internal static readonly Step AccountsStep = new Step
    {
        Type = StepType.Accounts,
        NextStepDisplayType = NavigationDisplayType.Button,
        PreviousStepDisplayType = NavigationDisplayType.Icon,
        Name = "Accounts",
        ShowHeader = true,
    };

    internal static readonly Step ConfirmEmailStep = new Step
    {
        Type = StepType.Email,
        NextStepDisplayType = NavigationDisplayType.Icon,
        PreviousStepDisplayType = NavigationDisplayType.Icon,
        Name = "Confirm Email",
        ShowHeader = true,
    };

    internal static readonly Step FinishStep = new Step
    {
        Type = StepType.Final,
        NextStepDisplayType = NavigationDisplayType.Icon,
        PreviousStepDisplayType = NavigationDisplayType.Icon,
        Name = "Finish",
        ShowHeader = false
    };

    internal static readonly Step PlatformPurposeStep = new Step
    {
        Type = StepType.PlatformPurpose,
        NextStepDisplayType = NavigationDisplayType.Icon,
        PreviousStepDisplayType = NavigationDisplayType.Icon,
        Name = "Your Platform Purpose",
        ShowHeader = true
    };
}
