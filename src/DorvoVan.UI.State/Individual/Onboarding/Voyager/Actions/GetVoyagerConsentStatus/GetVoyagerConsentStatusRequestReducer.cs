/*
 * Sets consent loading to Loading as soon as the request action is dispatched. The success or
 * failure reducer later sets it to Loaded.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.GetVoyagerConsentStatus;

public class GetVoyagerConsentStatusRequestReducer : Reducer<VoyagerOnboardingState, GetVoyagerConsentStatusRequest>
{
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, GetVoyagerConsentStatusRequest action) =>
        state with
        {
            ConsentStatusLoadingValue = LoadingValue.Loading
        };
}
