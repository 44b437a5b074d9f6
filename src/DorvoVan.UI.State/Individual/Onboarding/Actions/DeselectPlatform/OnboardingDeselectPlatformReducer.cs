/*
 * Returns a copy of the onboarding state whose SelectedPlatforms no longer holds the action's
 * PlatformId; every other field is carried over.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.DeselectPlatform;

using Fluxor;

using Onboarding.Store;

public class OnboardingDeselectPlatformReducer : Reducer<OnboardingState, OnboardingDeselectPlatformAction>
{
    public override OnboardingState Reduce(OnboardingState state, OnboardingDeselectPlatformAction action) =>
        state with { SelectedPlatforms = state.SelectedPlatforms.Remove(action.PlatformId) };
}
