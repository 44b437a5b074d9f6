/*
 * Registers the MetaMask onboarding state with Fluxor under a display name, starting from the
 * empty state.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;

using Fluxor;

public class MetaMaskOnboardingFeature : Feature<MetaMaskOnboardingState>
{
    public override string GetName() => "Individual - Onboarding - MetaMask";

    protected override MetaMaskOnboardingState GetInitialState() => MetaMaskOnboardingState.Empty;
}
