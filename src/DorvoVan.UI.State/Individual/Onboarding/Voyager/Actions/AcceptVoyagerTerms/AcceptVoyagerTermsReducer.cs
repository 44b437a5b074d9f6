/*
 * On AcceptVoyagerTermsAction, which is dispatched after the consent call succeeds, marks the
 * consent status as loaded and records the terms and conditions as approved.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;

public class AcceptVoyagerTermsReducer : Reducer<VoyagerOnboardingState, AcceptVoyagerTermsAction>
{
    /// <inheritdoc />
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, AcceptVoyagerTermsAction action)
    {
        return state with
        {
            ConsentStatusLoadingValue = LoadingValue.Loaded,
            HasApprovedTermsAndConditions = true
        };
    }
}
