/*
 * Registers the Voyager onboarding state slice with Fluxor under a display name, starting from a
 * default-constructed state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;

public class VoyagerOnboardingFeature : Feature<VoyagerOnboardingState>
{
    public override string GetName() =>
        "Individual - Onboarding - Voyager";

    protected override VoyagerOnboardingState GetInitialState() =>
        new();
}
