/*
 * When the consent lookup fails, marks consent loading as Loaded but leaves
 * HasApprovedTermsAndConditions untouched, so the earlier value stays in state and the loading
 * phase still ends.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.GetVoyagerConsentStatus;

public class GetVoyagerConsentStatusFailedReducer : Reducer<VoyagerOnboardingState, GetVoyagerConsentStatusRequestFailed>
{
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, GetVoyagerConsentStatusRequestFailed action) =>
        state with
        {
            ConsentStatusLoadingValue = LoadingValue.Loaded
        };
}
