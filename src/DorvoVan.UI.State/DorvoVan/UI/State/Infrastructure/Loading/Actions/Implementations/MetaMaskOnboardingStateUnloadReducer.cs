/*
 * Unload reducer for MetaMaskOnboardingState, with no members of its own beyond the inherited
 * Reduce.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class MetaMaskOnboardingStateUnloadReducer : UnloadStateReducer<MetaMaskOnboardingState>
{
}
