/*
 * Stores the fetched consent flag and sets consent loading to Loaded. The effect dispatches it
 * after a successful lookup, ending the Loading phase that the request reducer started.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.GetVoyagerConsentStatus;

public class GetVoyagerConsentStatusReducer : Reducer<VoyagerOnboardingState, GetVoyagerConsentStatusAction>
{
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, GetVoyagerConsentStatusAction action) =>
        state with
        {
            ConsentStatusLoadingValue = LoadingValue.Loaded,
            HasApprovedTermsAndConditions = action.Approved
        };
}
