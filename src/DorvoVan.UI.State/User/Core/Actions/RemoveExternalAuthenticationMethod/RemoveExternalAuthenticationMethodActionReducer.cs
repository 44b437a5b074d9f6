/*
 * Reducer that drops one authentication method from UserState once the server removal has
 * completed and resets the settings loading flag to Loaded.
 */
using System.Linq;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.User.Core.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.RemoveExternalAuthenticationMethod;

public class RemoveExternalAuthenticationMethodActionReducer
    : Reducer<UserState, RemoveExternalAuthenticationMethodAction>
{
    public override UserState Reduce(UserState state, RemoveExternalAuthenticationMethodAction action)
    {
        var unsavedAuthenticationMethods = state.AuthenticationMethods;
        // Matches on both Provider and Key; SingleOrDefault throws if more than one entry matches,
        // and yields null if none does.
        var authenticationMethod = state.AuthenticationMethods
            .Where(o => o.Provider == action.AuthenticationMethod.Provider)
            .Where(o => o.Key == action.AuthenticationMethod.Key)
            .SingleOrDefault();

        // With no match the list is kept as is, but the flag is still set to Loaded.
        if (authenticationMethod != null)
        {
            unsavedAuthenticationMethods = unsavedAuthenticationMethods.Remove(authenticationMethod);
        }

        return state with
        {
            UserSettingsLoadingValue = LoadingValue.Loaded,
            AuthenticationMethods = unsavedAuthenticationMethods,
        };
    }
}
