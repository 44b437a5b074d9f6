/*
 * After a failed link attempt, stops loading, clears the completion flag and shows the error
 * message. CloseErrorMessageReducer can later hide that message without changing the other fields.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;
public class LinkVoyagerAccountRequestFailedReducer : Reducer<VoyagerOnboardingState, LinkVoyagerAccountRequestFailed>
{
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, LinkVoyagerAccountRequestFailed action) =>
        state with
        {
            LoadingValue = LoadingValue.Loaded,
            VoyagerOnboardingComplete = false,
            ShowErrorMessage = true
        };
}
