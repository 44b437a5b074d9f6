/*
 * Dispatching UnloadAction resets the Voyager onboarding state to its defaults through Unload,
 * discarding the stored account id, flags and loading values.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.Unload;

public record UnloadAction;

public class UnloadReducer : Reducer<VoyagerOnboardingState, UnloadAction>
{
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, UnloadAction action) =>
        state.Unload();
}
