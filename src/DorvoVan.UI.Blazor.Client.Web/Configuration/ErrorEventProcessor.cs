/*
 * Adds context to exceptions before Sentry reports them. ApplyEventData copies labelled extras
 * supplied by the caller into the exception's Data. Process, run by Sentry's exception pipeline,
 * adds the current URL, the user id, the individual id, the email and the browser user agent. User
 * details come from the Fluxor user and individual states. When a state holds nothing, the code
 * falls back to claims cached by the authentication provider. A failure while gathering this data
 * is recorded on the Sentry event instead of being thrown.
 */
using System.Collections.Immutable;
using System.Security.Claims;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Infrastructure.Monitoring.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using static DorvoVan.UI.Infrastructure.Security.Common.UserType;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Sentry;
using Sentry.Extensibility;

namespace DorvoVan.UI.Blazor.Client.Web.Configuration;

public class ErrorEventProcessor : IErrorEventProcessor, ISentryEventExceptionProcessor
{
    private readonly IState<IndividualState> _individualState;
    private readonly IState<UserState> _userState;
    private readonly IUserIdentityResolver _identityResolver;
    private readonly IHostAuthenticationStateProvider _authenticationStateProvider;
    private readonly IJSRuntime _jsRuntime;
    private readonly NavigationManager _navigationManager;
    private readonly IAccountTypeIdentityResolver<Individual> _individualIdentityResolver;

    public ErrorEventProcessor(IState<IndividualState> individualState, IState<UserState> userState,
        IUserIdentityResolver identityResolver,
        IHostAuthenticationStateProvider authenticationStateProvider, IJSRuntime jsRuntime,
        NavigationManager navigationManager,
        IAccountTypeIdentityResolver<Individual> individualIdentityResolver)
    {
        _individualState = individualState;
        _userState = userState;
        _identityResolver = identityResolver;
        _authenticationStateProvider = authenticationStateProvider;
        _jsRuntime = jsRuntime;
        _navigationManager = navigationManager;
        _individualIdentityResolver = individualIdentityResolver;
    }

    public void ApplyEventData(Exception exception,
        IDictionary<LogEventDataLabel, string>? extras)
    {
        // A null extras map is treated as empty, so nothing is added.
        foreach (var (key, value) in extras ?? ImmutableDictionary<LogEventDataLabel, string>.Empty)
        {
            exception.Data.TryAdd(key, value);
        }
    }

    private string? GetUserAgentString()
    {
        try
        {
            // A synchronous call needs the in-process runtime. Any failure, whether in the cast or
            // in the script call, yields null.
            return ((IJSInProcessRuntime)_jsRuntime).Invoke<string>("getUserAgentString");
        }
        catch
        {
            return null;
        }
    }

    private List<Claim> CachedUser => _authenticationStateProvider.GetCachedUser().Claims.ToList();

    /// <summary>
    /// Claims in the user state win. The cached principal is read only when the state's claims are
    /// null.
    /// </summary>
    private string? UserId => _identityResolver.GetUserId(_userState.Value.Claims ?? CachedUser);
    
    /// <summary>
    /// An empty Guid in the state counts as not loaded, so the id is read from cached claims. If
    /// that lookup throws too, the string form of Guid.Empty is reported.
    /// </summary>
    private string IndividualId =>
        _individualState.Value.IndividualId != Guid.Empty
            ? _individualState.Value.IndividualId.ToString()
            : GetIndividualIdFromCache().ToString();

    private string? UserEmail => _identityResolver.GetEmail(_userState.Value.Claims ?? CachedUser);

    private Guid GetIndividualIdFromCache()
    {
        try
        {
            return _individualIdentityResolver.GetId(CachedUser);
        }
        catch
        {
            return Guid.Empty;
        }
    }

    public void Process(Exception exception, SentryEvent sentryEvent)
    {
        try
        {
            exception.Data.TryAdd(LogEventDataLabel.CurrentUrl, _navigationManager.Uri);
            exception.Data.TryAdd(LogEventDataLabel.UserId, UserId);
            exception.Data.TryAdd(LogEventDataLabel.IndividualId, IndividualId);
            exception.Data.TryAdd(LogEventDataLabel.UserEmail, UserEmail);
            // The email is recorded under both the email label and the customer-identifier label.
            exception.Data.TryAdd(LogEventDataLabel.CustomerIdentifier, UserEmail);
            exception.Data.TryAdd(LogEventDataLabel.UserAgent, GetUserAgentString());
        }
        catch (Exception error)
        {
            // The first failure skips any remaining additions. Its message is attached to the
            // event as an extra instead of propagating.
            sentryEvent.SetExtra("processor-error", "Exception enriching event - " + error.Message);
        }
    }
}
