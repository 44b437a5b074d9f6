/*
 * Keeps the account id taken from the import route's query string in AccountIdQueryParam.
 */
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SetImportRouteQueryParam;

public record SetImportRouteQueryParamAction
{
    /// <summary>
    /// This is null unless the caller sets it, and the reducer stores it without any check.
    /// </summary>
    public string AccountId { get; init; } = default!;
}

public class SetImportRouteQueryParamReducer : Reducer<OnboardingState, SetImportRouteQueryParamAction>
{
    public override OnboardingState Reduce(OnboardingState state, SetImportRouteQueryParamAction action)
    {
        return state with { AccountIdQueryParam = action.AccountId };
    }
}
