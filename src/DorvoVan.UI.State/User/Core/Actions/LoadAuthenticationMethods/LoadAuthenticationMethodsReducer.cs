/*
 * Stores a successful load by marking settings Loaded and replacing both password flags, the
 * method list and the provider dictionary with the action's values.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadAuthenticationMethods;

[ExcludeFromCodeCoverage]
public class LoadAuthenticationMethodsReducer : Reducer<UserState, LoadAuthenticationMethodsAction>
{
    /// <summary>
    /// Each collection is replaced outright rather than merged, so an entry the server no longer
    /// returns disappears from state.
    /// </summary>
    public override UserState Reduce(UserState state, LoadAuthenticationMethodsAction action) =>
        state with
        {
            UserSettingsLoadingValue = LoadingValue.Loaded,
            PasswordExists = action.PasswordExists,
            PasswordEnabled = action.PasswordEnabled,
            AuthenticationMethods = action.AuthenticationMethods,
            AuthenticationProviders = action.AuthenticationProviders
        };
}
