/*
 * Loads the current user's sign-in options after a LoadAuthenticationMethodsRequestAction, which
 * the request reducer has already marked Loading. HandleRequestAsync makes two user-service calls
 * in turn, one for external providers and one for method settings. It maps both results through
 * adapters to local models and dispatches a single LoadAuthenticationMethodsAction for the reducer
 * to store. HandleAsync catches API, cancellation and HTTP failures and converts them to
 * ApiException. It hands each one to the shared error handler and then to OnError, which
 * dispatches the failed action so loading ends.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.API.Clients;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.User.Core.Actions.LoadAuthenticationMethods;

[ExcludeFromCodeCoverage]
public class LoadAuthenticationMethodsEffect : IApiEffect<LoadAuthenticationMethodsRequestAction>
{
    private readonly IUserIdentityResolver _identityResolver;
    private readonly IState<UserState> _userState;
    private readonly API.Clients.UserService.UserServiceClient _client;
    /// <summary>
    /// Map API client models to the local models kept in UserState, one item per ToLocal call.
    /// </summary>
    private readonly IAdapter<AuthenticationMethod, API.Clients.UserService.AuthenticationMethod>  _methodAdapter;
    private readonly IAdapter<AuthenticationProvider, API.Clients.UserService.AuthenticationProvider>  _providerAdapter;
    /// <summary>
    /// Gets the first look at every caught failure, and its answer reaches OnError as
    /// wasErrorCodeHandled.
    /// </summary>
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadAuthenticationMethodsRequestAction action, IDispatcher dispatcher)
    {
        // If this first call throws, the second is never made and nothing partial is dispatched,
        // and state then changes only through the failed action.
        var externalProviders = await _client.GetExternalAuthenticationProvidersAsync(_identityResolver.GetUserId(_userState.Value.Claims));

        // The dictionary is keyed by each provider's Key, and two providers with the same Key make
        // ToImmutableDictionary throw an ArgumentException.
        var providers = externalProviders.ToImmutableDictionary(p => p.Key, p => _providerAdapter.ToLocal(p));
        
        // Starts only after the provider call completes, so the two requests run one after the
        // other, and the user id is resolved again from the current claims.
        var methodSettings = await _client.GetAuthenticationMethodsAsync(_identityResolver.GetUserId(_userState.Value.Claims));

        // Only external methods become list entries, kept in server order, while password login is
        // described separately by PasswordLoginStatus below.
        var methods = methodSettings.ExternalAuthenticationMethods.Select(x => _methodAdapter.ToLocal(x)).ToImmutableList();

        // One action carries all four values, so the reducer replaces them together and sets
        // Loaded in the same step.
        dispatcher.Dispatch(
            new LoadAuthenticationMethodsAction
            {
                PasswordEnabled = methodSettings.PasswordLoginStatus.Enabled,
                PasswordExists = methodSettings.PasswordLoginStatus.HasPassword,
                AuthenticationMethods = methods,
                AuthenticationProviders = providers
            });
    }

    /// <summary>
    /// Ignores the exception details and only dispatches the failed action, so loading ends while
    /// previously loaded methods stay in state.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadAuthenticationMethodsRequestAction action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadAuthenticationMethodsFailedAction());
        return ValueTask.CompletedTask;
    }
    
    public LoadAuthenticationMethodsEffect(IUserIdentityResolver identityResolver, IState<UserState> userState, API.Clients.UserService.UserServiceClient client, IAdapter<AuthenticationMethod, API.Clients.UserService.AuthenticationMethod> methodAdapter, IAdapter<AuthenticationProvider, API.Clients.UserService.AuthenticationProvider> providerAdapter, IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _identityResolver = identityResolver;
        _userState = userState;
        _client = client;
        _methodAdapter = methodAdapter;
        _providerAdapter = providerAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    
    /// <summary>
    /// Fluxor asks every effect about each dispatched action, and only the load request is let
    /// through to HandleAsync.
    /// </summary>
    [ExcludeFromCodeCoverage]
    bool IEffect.ShouldReactToAction(object action) => action is LoadAuthenticationMethodsRequestAction;
    [ExcludeFromCodeCoverage]
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        // Exceptions of any type other than the three caught below propagate out without a failed
        // action, leaving settings in Loading.
        try
        {
            await HandleRequestAsync((LoadAuthenticationMethodsRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            await (this as IApiEffect<LoadAuthenticationMethodsRequestAction>).OnError(ex, wasHandled, (LoadAuthenticationMethodsRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A timeout-caused cancellation maps to 408, and any other cancellation maps to 499.
            var timeout = ex.InnerException is TimeoutException;
            var apiEx = new ApiException(ex.Message, timeout ? 408 : 499, ex);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await (this as IApiEffect<LoadAuthenticationMethodsRequestAction>).OnError(apiEx, wasHandled, (LoadAuthenticationMethodsRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // HTTP request failures have no response status of their own, so they are reported as
            // 500.
            var apiEx = new ApiException(ex.Message, 500, ex);
            var wasHandled = await _apiRequestErrorHandler.TryHandleError(apiEx);
            await (this as IApiEffect<LoadAuthenticationMethodsRequestAction>).OnError(apiEx, wasHandled, (LoadAuthenticationMethodsRequestAction)action, dispatcher);
        }
    }
}
