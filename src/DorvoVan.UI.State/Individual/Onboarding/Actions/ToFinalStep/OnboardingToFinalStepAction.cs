/*
 * Moves onboarding straight to Steps.FinishStep from any current step. The action carries no data,
 * and no save is dispatched on the way.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToFinalStep;

public record OnboardingToFinalStepAction;

public class OnboardingToFinalStepReducer : Reducer<OnboardingState, OnboardingToFinalStepAction>
{
    public override OnboardingState Reduce(OnboardingState state, OnboardingToFinalStepAction action)
    {
        return state with
        {
            Current = Steps.FinishStep
        };
    }
}
