/*
 * Reduces OnboardingState on its unload action by calling the state's Unload method.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class OnboardingStateUnloadReducer : UnloadStateReducer<OnboardingState>
{
}
