/*
 * Asks for onboarding steps for a partner, starting at InitialStep.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.LoadOnboarding;

using Onboarding.Enums;

public record LoadOnboardingRequestAction
{
    public string Partner { get; init; }

    public StepType InitialStep { get; init; }
}
