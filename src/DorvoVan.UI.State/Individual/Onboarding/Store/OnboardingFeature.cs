/*
 * Registers the onboarding state slice with Fluxor under a name built from two joined names,
 * starting from the empty state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Store;

public class OnboardingFeature : Feature<OnboardingState>
{
    /// <inheritdoc />
    public override string GetName()
    {
        return nameof(Individual) + " - " + nameof(Onboarding);
    }

    /// <inheritdoc />
    protected override OnboardingState GetInitialState()
    {
        return OnboardingState.Empty;
    }
}
