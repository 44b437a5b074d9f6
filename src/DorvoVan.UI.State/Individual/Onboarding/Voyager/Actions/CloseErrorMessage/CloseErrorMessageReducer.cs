/*
 * Returns a copy of the Voyager onboarding state with only ShowErrorMessage set to false; the
 * with-expression leaves every other field unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.CloseErrorMessage;

public class CloseErrorMessageReducer : Reducer<VoyagerOnboardingState, CloseErrorMessageAction>
{
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, CloseErrorMessageAction action) =>
        state with
        {
            ShowErrorMessage = false
        };
}
