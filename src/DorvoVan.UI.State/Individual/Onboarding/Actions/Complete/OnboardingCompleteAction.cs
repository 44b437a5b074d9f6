/*
 * Carries no data; dispatching it asks OnboardingCompleteEffect to finish onboarding.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.Complete;

public record OnboardingCompleteAction
{
}
