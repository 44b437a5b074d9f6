/*
 * Reducer that unloads VoyagerOnboardingState through the generic base, which returns its Unload
 * result.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class VoyagerOnboardingStateUnloadReducer : UnloadStateReducer<VoyagerOnboardingState>
{
}
