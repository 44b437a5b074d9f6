/*
 * Stores the country picked during onboarding together with its calculation method. The reducer
 * copies both ints from the action into the state in one update, so the two values always change
 * together.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SelectCountry;

public record OnboardingSelectCountryAction
{
    public int CountryValue { get; init; }
    public int CalculationMethodValue { get; init; }
}

public class OnboardingSelectCountryReducer : Reducer<OnboardingState, OnboardingSelectCountryAction>
{
    public override OnboardingState Reduce(OnboardingState state, OnboardingSelectCountryAction action)
    {
        return state with
        {
            SelectedCountry = action.CountryValue,
            SelectedCountriesCalculationMethod = action.CalculationMethodValue,
        };
    }
}
