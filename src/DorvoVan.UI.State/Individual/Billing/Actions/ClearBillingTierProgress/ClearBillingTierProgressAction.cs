/*
 * Drops the cached tier progress for one year from the billing state, so a later load for that
 * year starts with no previous entry.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Billing.Store;

namespace DorvoVan.UI.State.Features.Individual.Billing.Actions.ClearBillingTierProgress;

public record ClearBillingTierProgressAction
{
    public required int Year { get; init; }
}

public class ClearBillingTierProgressReducer : Reducer<BillingState, ClearBillingTierProgressAction>
{
    public override BillingState Reduce(BillingState state, ClearBillingTierProgressAction action)
    {
        // The with expression copies the record, so Fluxor receives a new state and the old one is
        // left untouched.
        return state with
        {
            BillingTierProgressByYear = state.BillingTierProgressByYear.Remove(action.Year)
        };
    }
}
