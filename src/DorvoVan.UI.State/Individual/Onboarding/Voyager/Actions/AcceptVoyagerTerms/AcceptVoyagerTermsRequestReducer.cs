/*
 * When an AcceptVoyagerTermsRequest is dispatched, sets the consent status to Loading. The
 * approval flag and every other field stay unchanged until a success or failure action arrives.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;

public class AcceptVoyagerTermsRequestReducer : Reducer<VoyagerOnboardingState, AcceptVoyagerTermsRequest>
{
    /// <inheritdoc />
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, AcceptVoyagerTermsRequest action)
    {
        return state with
        {
            ConsentStatusLoadingValue = LoadingValue.Loading
        };
    }
}
