/*
 * Records the currency chosen during onboarding. The reducer returns a copy of OnboardingState
 * with only SelectedCurrency replaced by the action's value.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SelectCurrency;

public record OnboardingSelectCurrencyAction
{
    public int CurrencyValue { get; init; }
}

public class OnboardingSelectCurrencyReducer : Reducer<OnboardingState, OnboardingSelectCurrencyAction>
{
    public override OnboardingState Reduce(OnboardingState state, OnboardingSelectCurrencyAction action)
    {
        return state with
        {
            SelectedCurrency = action.CurrencyValue
        };
    }
}
