/*
 * Records the id of a created Voyager account in the onboarding state when
 * StoreVoyagerAccountIdAction is dispatched.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.StoreVoyagerAccountId;

public record StoreVoyagerAccountIdAction
{
    public Guid VoyagerAccountId { get; init; }
}

public class StoreVoyagerAccountIdReducer : Reducer<VoyagerOnboardingState, StoreVoyagerAccountIdAction>
{
    /// <summary>
    /// The with expression replaces only CreatedVoyagerAccountId and keeps the flags and loading
    /// values as they were.
    /// </summary>
    public override VoyagerOnboardingState Reduce(VoyagerOnboardingState state, StoreVoyagerAccountIdAction action) =>
        state with { CreatedVoyagerAccountId = action.VoyagerAccountId };
}
