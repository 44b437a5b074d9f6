/*
 * Ends loading after a failed load and keeps the previously stored methods, providers and password
 * flags instead of clearing them.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadAuthenticationMethods;

[ExcludeFromCodeCoverage]
public class LoadAuthenticationMethodsFailedReducer : Reducer<UserState, LoadAuthenticationMethodsFailedAction>
{
    public override UserState Reduce(UserState state, LoadAuthenticationMethodsFailedAction requestAction) =>
        state with { UserSettingsLoadingValue = LoadingValue.Loaded };
}
