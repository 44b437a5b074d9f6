/*
 * Names the platform to drop from the onboarding platform selection.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.DeselectPlatform;

public record OnboardingDeselectPlatformAction
{
    public int PlatformId { get; init; }
}
