/*
 * Advances onboarding by one step. The effect handles Request: it pauses, then dispatches a save
 * action for the current step's data, then dispatches OnboardingToNextStepAction. The reducer
 * turns that action into moving Current to the next entry in Steps. Dispatch returns without
 * awaiting the save, so the step changes whether or not the save succeeds.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SaveCountryStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SavePlatformsStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;

public record OnboardingToNextStepAction
{
    public record Request;
}

public class OnboardingToNextStepEffect : Effect<OnboardingToNextStepAction.Request>
{
    private IState<OnboardingState> _onboardingState { get; }
    private IState<UserState> _userState { get; }
    private IState<VoyagerOnboardingState> _voyagerOnboardingState { get; }

    public OnboardingToNextStepEffect(
        IState<OnboardingState> onboardingState,
        IState<UserState> userState,
        IState<VoyagerOnboardingState> voyagerOnboardingState)
    {
        _onboardingState = onboardingState;
        _userState = userState;
        _voyagerOnboardingState = voyagerOnboardingState;
    }

    public override async Task HandleAsync(OnboardingToNextStepAction.Request action,
        IDispatcher dispatcher)
    {
        // The state is read after this 100 ms pause, so any action reduced during the pause is
        // already reflected in the values used below.
        await Task.Delay(100);
        
        // Step types that are not listed here skip the save but still advance below.
        switch (_onboardingState.Value.Current.Type)
        {
            case StepType.Country:
            {
                var saveCountryStepAction = new SaveCountryStepAction
                {
                    SelectedCountry = _onboardingState.Value.SelectedCountry,
                    SelectedCurrency = _onboardingState.Value.SelectedCurrency,
                    SelectedTimeZone = _onboardingState.Value.SelectedTimeZone,
                    CalculationMethod = _onboardingState.Value.SelectedCountriesCalculationMethod
                };
        
                dispatcher.Dispatch(saveCountryStepAction);
                break;
            }
                
            case StepType.Accounts:
            // Both account step types save their selection in the same way, through
            // SavePlatformsStepAction.
            case StepType.CoinStatsAccounts:
            {
                var savePlatformsAction = new SavePlatformsStepAction
                {
                    SelectedPlatforms = _onboardingState.Value.SelectedPlatforms
                };
        
                dispatcher.Dispatch(savePlatformsAction);
                break;
            }

            case StepType.Welcome:
            {
                // Welcome step does not have action, currently we just jump to next step
                break;
            }
        }
        
        // This dispatches the outer record, not Request. The reducer handles it, and this effect
        // listens only for Request, so it does not trigger itself again.
        var action1 = new OnboardingToNextStepAction();
        dispatcher.Dispatch(action1);
    }
}

public class OnboardingToNextStepReducer : Reducer<OnboardingState, OnboardingToNextStepAction>
{
    public override OnboardingState Reduce(OnboardingState state, OnboardingToNextStepAction action)
    {
        var currentIndex = state.Steps.IndexOf(state.Current);
        // With 4 steps, an index of 1 becomes 2. An index of 3 equals Count - 1, so it stays at 3
        // and the last step is never passed.
        var newIndex = currentIndex == state.Steps.Count - 1 ? currentIndex : currentIndex + 1;

        var newCurrentStep = state.Steps.ElementAt(newIndex);

        return state with
        {
            Current = newCurrentStep
        };
    }
}
