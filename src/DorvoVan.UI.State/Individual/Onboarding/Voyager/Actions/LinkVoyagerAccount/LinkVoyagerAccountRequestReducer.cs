/*
 * When a link request is dispatched, sets loading to Loading and resets the completion and error
 * flags, so a retry after a failure starts with the message hidden.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;
public class LinkVoyagerAccountRequestReducer : Reducer<VoyagerOnboardingState, LinkVoyagerAccountActionRequest>
{
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, LinkVoyagerAccountActionRequest action) =>
        state with
        {
            LoadingValue = LoadingValue.Loading,
            VoyagerOnboardingComplete = false,
            ShowErrorMessage = false
        };
}
