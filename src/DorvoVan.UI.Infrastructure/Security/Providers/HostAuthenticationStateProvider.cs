/*
 * Gives Blazor the current user by fetching claims from the BFF, one fetch at a time, and reuses
 * the result for 60 seconds after each attempt. GetAuthenticationStateAsync uses the cache,
 * FetchUserAsync always fetches, and GetCachedUser returns the last result without fetching or
 * locking. Subscribers are told only of changed claims. ConfigureEmailResolvers should run before
 * the first fetch, or no operated-account email is added.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Clients;
using DorvoVan.UI.Infrastructure.Security.Common;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.Infrastructure.Security.Providers;

/// <summary>
/// Reads the signed-in user from the BFF user endpoint (cookie session) and keeps the last user
/// for a short while, so the many state queries of a page do not each call the BFF.
/// </summary>
public class HostAuthenticationStateProvider : AuthenticationStateProvider, IHostAuthenticationStateProvider
{
    private static readonly TimeSpan UserCacheRefreshInterval = TimeSpan.FromSeconds(60);

    private readonly BffHttpClient _client;
    private readonly IUserIdentityResolver _identityResolver;
    private readonly ILogger<HostAuthenticationStateProvider> _logger;
    /// <summary>
    /// One slot: concurrent queries wait, and once the first fetch ends, the cached queries behind
    /// it find a fresh result instead of fetching again.
    /// </summary>
    private readonly SemaphoreSlim _fetchLock = new(1, 1);

    /// <summary>
    /// Null until ConfigureEmailResolvers runs; a null resolver adds no email for that account
    /// type.
    /// </summary>
    private Func<Guid, Task<string?>>? _individualEmailResolver;
    private Func<Guid, Task<string?>>? _agentEmailResolver;
    /// <summary>
    /// An identity without an authentication type is not authenticated, so this starts as an
    /// anonymous user.
    /// </summary>
    private ClaimsPrincipal _cachedUser = new(new ClaimsIdentity());
    private DateTimeOffset _userLastCheck = DateTimeOffset.MinValue;

    public HostAuthenticationStateProvider(
        BffHttpClient client,
        IUserIdentityResolver identityResolver,
        ILogger<HostAuthenticationStateProvider> logger)
    {
        _client = client;
        _identityResolver = identityResolver;
        _logger = logger;
    }

    public void ConfigureEmailResolvers(Func<Guid, Task<string?>> individualEmailResolver, Func<Guid, Task<string?>> agentEmailResolver)
    {
        _individualEmailResolver = individualEmailResolver;
        _agentEmailResolver = agentEmailResolver;
    }

    public override async Task<AuthenticationState> GetAuthenticationStateAsync() =>
        new(await GetUserAsync(useCache: true));

    public Task<ClaimsPrincipal> FetchUserAsync() => GetUserAsync(useCache: false);

    public ClaimsPrincipal GetCachedUser() => _cachedUser;

    private async Task<ClaimsPrincipal> GetUserAsync(bool useCache)
    {
        await _fetchLock.WaitAsync();
        try
        {
            // With the last check at t, a cached query at t+59s gets the cached user, and one at
            // t+60s fetches.
            if (useCache && DateTimeOffset.UtcNow < _userLastCheck + UserCacheRefreshInterval)
                return _cachedUser;

            var user = await FetchUser();
            // Also set after a failure, since FetchUser then returns the cached user, so cached
            // queries retry a failing BFF at most once per interval.
            _userLastCheck = DateTimeOffset.UtcNow;

            // Unchanged claims leave _cachedUser as it is and send no notification, so repeated
            // checks do not re-render subscribers.
            if (!SameClaims(user, _cachedUser))
            {
                _cachedUser = user;
                NotifyAuthenticationStateChanged(Task.FromResult(new AuthenticationState(user)));
            }

            return _cachedUser;
        }
        finally
        {
            _fetchLock.Release();
        }
    }

    private async Task<ClaimsPrincipal> FetchUser()
    {
        try
        {
            _logger.LogDebug("Fetching user information");
            using var response = await _client.Client.GetAsync(Endpoints.User);

            // No session gives an anonymous user, which differs from a signed-in cache and so
            // notifies a sign-out.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
                return new ClaimsPrincipal(new ClaimsIdentity());

            // Other error codes throw into the catch below, and the last user stays.
            response.EnsureSuccessStatusCode();

            var claims = (await response.Content.ReadFromJsonAsync<List<ClaimRecord>>() ?? new List<ClaimRecord>())
                .Select(claim => new Claim(claim.Type, claim.Value))
                .ToList();

            await AddOperatedAccountEmail(claims);

            // The authentication type makes the identity authenticated even with no claims; Name
            // reads the Claims.Email claim and IsInRole reads the Claims.Role claim.
            return new ClaimsPrincipal(new ClaimsIdentity(claims, nameof(HostAuthenticationStateProvider), Claims.Email, Claims.Role));
        }
        catch (Exception e)
        {
            // The last known user stands until the BFF answers again.
            _logger.LogWarning(e, "Fetching user failed");
            return _cachedUser;
        }
    }

    /// <summary>
    /// While impersonating, the account being operated is looked up by its id, so its email is
    /// the one shown to the user (GetEmail); the signed-in user's own email stays in the name claim.
    /// </summary>
    private async Task AddOperatedAccountEmail(List<Claim> claims)
    {
        if (!_identityResolver.IsImpersonating(claims) || claims.Any(claim => claim.Type == Claims.Access.Email))
            return;

        var individualId = claims.FirstOrDefault(claim => claim.Type == Claims.Access.IndividualId)?.Value;
        var agentId = claims.FirstOrDefault(claim => claim.Type == Claims.Access.AgentId)?.Value;

        string? email = null;
        try
        {
            // The individual id is tried first; without it or its resolver, the agent id is used.
            // A non-GUID id throws FormatException, which the catch below logs.
            if (individualId != null && _individualEmailResolver != null)
                email = await _individualEmailResolver(Guid.Parse(individualId));
            else if (agentId != null && _agentEmailResolver != null)
                email = await _agentEmailResolver(Guid.Parse(agentId));
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Resolving the email of the operated account failed");
        }

        // With no email found, no claim is added, and GetEmail falls back to the signed-in user's
        // own email.
        if (email != null)
            claims.Add(new Claim(Claims.Access.Email, email));
    }

    /// <summary>
    /// Claims must match in type, value and order, and issuer and other properties are ignored, so
    /// the same claims in a new order count as a change.
    /// </summary>
    private static bool SameClaims(ClaimsPrincipal left, ClaimsPrincipal right) =>
        left.Identity?.IsAuthenticated == right.Identity?.IsAuthenticated &&
        left.Claims.Select(claim => (claim.Type, claim.Value))
            .SequenceEqual(right.Claims.Select(claim => (claim.Type, claim.Value)));

    private record ClaimRecord(string Type, string Value);
}
