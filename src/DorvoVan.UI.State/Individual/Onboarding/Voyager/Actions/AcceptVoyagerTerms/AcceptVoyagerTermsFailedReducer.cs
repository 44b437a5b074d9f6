/*
 * On AcceptVoyagerTermsRequestFailed, marks the consent status as loaded and records the terms as
 * not approved. This ends the Loading state set when the request was dispatched.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;

public class AcceptVoyagerTermsFailedReducer : Reducer<VoyagerOnboardingState, AcceptVoyagerTermsRequestFailed>
{
    /// <inheritdoc />
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, AcceptVoyagerTermsRequestFailed action)
    {
        return state with
        {
            ConsentStatusLoadingValue = LoadingValue.Loaded,
            HasApprovedTermsAndConditions = false
        };
    }
}
