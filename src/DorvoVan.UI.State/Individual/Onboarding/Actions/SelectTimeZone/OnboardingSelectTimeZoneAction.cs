/*
 * Stores the time zone picked during onboarding in SelectedTimeZone. The reducer copies the string
 * from the action as it is.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SelectTimeZone;

public record OnboardingSelectTimeZoneAction
{
    public string TimeZone { get; init; }

    public OnboardingSelectTimeZoneAction()
    {
        // An object initializer runs after this constructor, so TimeZone is empty rather than null
        // only when the caller does not set it.
        TimeZone = string.Empty;
    }
}

public class OnboardingSelectTimeZoneReducer : Reducer<OnboardingState, OnboardingSelectTimeZoneAction>
{
    public override OnboardingState Reduce(OnboardingState state, OnboardingSelectTimeZoneAction action)
    {
        return state with
        {
            SelectedTimeZone = action.TimeZone
        };
    }
}
