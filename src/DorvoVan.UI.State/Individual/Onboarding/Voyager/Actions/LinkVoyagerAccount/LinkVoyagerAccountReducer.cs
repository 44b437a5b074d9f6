/*
 * After a successful link, stops loading, sets VoyagerOnboardingComplete and hides any error. It
 * runs on the LinkVoyagerAccountAction that the effect dispatches once the import has started.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;
public class LinkVoyagerAccountReducer : Reducer<VoyagerOnboardingState, LinkVoyagerAccountAction>
{
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, LinkVoyagerAccountAction action) =>
        state with
        {
            LoadingValue = LoadingValue.Loaded,
            VoyagerOnboardingComplete = true,
            ShowErrorMessage = false
        };
}
