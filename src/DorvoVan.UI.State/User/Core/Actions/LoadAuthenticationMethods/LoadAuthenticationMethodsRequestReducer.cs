/*
 * Marks user settings Loading when a load is requested, and SSO edits share this same flag, so
 * either flow can reset it.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadAuthenticationMethods;

[ExcludeFromCodeCoverage]
public class LoadAuthenticationMethodsRequestReducer : Reducer<UserState, LoadAuthenticationMethodsRequestAction>
{
    public override UserState Reduce(UserState state, LoadAuthenticationMethodsRequestAction requestAction) =>
        state with { UserSettingsLoadingValue = LoadingValue.Loading };
}
