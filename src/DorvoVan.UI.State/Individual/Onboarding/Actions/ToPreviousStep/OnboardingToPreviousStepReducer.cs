/*
 * Handles the back action by making the step before the current one in Steps the new Current, and
 * staying on the first step when already there.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToPreviousStep;

public class OnboardingToPreviousStepReducer: Reducer<OnboardingState, OnboardingToPreviousStepAction>
{
    public override OnboardingState Reduce(OnboardingState state, OnboardingToPreviousStepAction action)
    {
        var indexOfCurrentStep = state.Steps.IndexOf(state.Current);
        // At index 0 the step stays at 0; otherwise it moves back one, so index 2 becomes 1.
        var indexOfPreviousStep = indexOfCurrentStep == 0 ? 0 : indexOfCurrentStep - 1;
        
        return state with
        {
            Current = state.Steps.ElementAt(indexOfPreviousStep)
        };
    }
}
