/*
 * Stores the loaded steps, marks loading done and picks the current step: the first step whose
 * Type equals InitialStep, else the first step.
 */
using System.Linq;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.LoadOnboarding;

using Fluxor;

using Store;

public class LoadOnboardingReducer : Reducer<OnboardingState, LoadOnboardingAction>
{
    public override OnboardingState Reduce(OnboardingState state, LoadOnboardingAction action)
    {
        var loadedSteps = action.Steps;
        // First throws InvalidOperationException when Steps is empty.
        var currentStep = loadedSteps.FirstOrDefault(step => step.Type == action.InitialStep) ?? loadedSteps.First();

        return state with
        {
            Steps = loadedSteps,
            Current = currentStep,
            LoadingValue = LoadingValue.Loaded
        };
    }
}
