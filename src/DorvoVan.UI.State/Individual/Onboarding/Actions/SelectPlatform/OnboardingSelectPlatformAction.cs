/*
 * Adds one platform id to the onboarding selection each time the action is reduced. Nothing in
 * this file removes an id.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SelectPlatform;

public record OnboardingSelectPlatformAction
{
    public int PlatformId { get; init; }
}

public class OnboardingSelectPlatformReducer : Reducer<OnboardingState, OnboardingSelectPlatformAction>
{
    public override OnboardingState Reduce(OnboardingState state, OnboardingSelectPlatformAction action)
    {
        // Add on the immutable set returns a new set. An id that is already selected leaves the
        // set unchanged, so selecting a platform twice does no harm.
        var newSet = state.SelectedPlatforms.Add(action.PlatformId);
        
        return state with
        {
            SelectedPlatforms = newSet
        };
    }
}
