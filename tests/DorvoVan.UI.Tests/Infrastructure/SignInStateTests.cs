/*
 * Checks the sign-in state the client builds and caches. Each test opens its own BffSession over
 * the shared factory, signs a role in, and reads the user from session.Provider.
 * GetAuthenticationStateAsync hands back the cached principal, while FetchUserAsync asks the
 * backend again and raises AuthenticationStateChanged only when the claims differ. Claims are read
 * through the resolvers in session.Services, which pins the claim each resolver reads. Logout and
 * account selection go through a Navigator that only records its target, and session.NavigateAsync
 * then follows that target against the backend.
 */
using System.Security.Claims;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DorvoVan.UI.Tests.Infrastructure;

/// <summary>
/// The sign-in state the client reads from the stand-in BFF (bff/user) through HostAuthenticationStateProvider.
/// </summary>
public class SignInStateTests(WebApplicationFactory<Program> backend) : IClassFixture<WebApplicationFactory<Program>>
{
    /// <summary>Records where the client sends the browser.</summary>
    private sealed class Navigator : NavigationManager
    {
        /// <summary>
        /// The first argument is the base URI and the second is the current one; the tests start
        /// from a page under the base.
        /// </summary>
        public Navigator(string uri) => Initialize("http://localhost/", uri);

        /// <summary>
        /// Stays empty until a navigation happens, and keeps only the latest target.
        /// </summary>
        public string LastUri { get; private set; } = "";

        /// <summary>
        /// Nothing is loaded here, so any NavigateTo call ends in this method and its target can be
        /// replayed through session.NavigateAsync.
        /// </summary>
        protected override void NavigateToCore(string uri, NavigationOptions options) => LastUri = uri;
    }

    [Fact]
    public async Task Signed_in_user_carries_the_claims_the_resolvers_read()
    {
        using var session = new BffSession(backend);
        // The returned account supplies the expected values for every assertion below.
        var account = await session.SignInAsync("individual");
        var resolver = session.Services.GetRequiredService<IUserIdentityResolver>();
        // This resolver is typed by account kind and reads the individual's id claim, which a
        // plain IUserIdentityResolver does not expose.
        var individualResolver = session.Services.GetRequiredService<IAccountTypeIdentityResolver<DorvoVan.UI.Infrastructure.Security.Common.UserType.Individual>>();

        var user = (await session.Provider.GetAuthenticationStateAsync()).User;
        var claims = user.Claims.ToList();

        Assert.True(user.Identity!.IsAuthenticated);
        Assert.Equal(account.Email, user.Identity.Name);
        Assert.True(user.IsInRole("individual"));
        Assert.Equal(account.UserId.ToString(), resolver.GetUserId(claims));
        Assert.Equal(account.Email, resolver.GetEmail(claims));
        Assert.Equal("individual", resolver.GetUserRole(claims));
        // A plain sign-in carries no impersonation claim, and a fresh account has no verified
        // email; the caching test flips that flag through the Store.
        Assert.False(resolver.IsImpersonating(claims));
        Assert.False(resolver.HasVerifiedEmail(claims));
        Assert.Equal(account.IndividualId, individualResolver.GetId(claims));
    }

    [Fact]
    public async Task Nobody_signed_in_and_signed_out_users_are_anonymous()
    {
        using var session = new BffSession(backend);
        var provider = session.Provider;
        var changes = new List<ClaimsPrincipal>();
        // Records each announced principal. The final assertion shows exactly two announcements,
        // so the first anonymous read announces nothing.
        provider.AuthenticationStateChanged += state => changes.Add(state.Result.User);

        Assert.False((await provider.GetAuthenticationStateAsync()).User.Identity!.IsAuthenticated);

        await session.SignInAsync("agent");
        // The earlier read cached an anonymous user; this fetch sees the sign-in and makes the
        // first announcement, an authenticated user.
        Assert.True((await provider.FetchUserAsync()).Identity!.IsAuthenticated);

        var navigator = new Navigator("http://localhost/agent/dashboard");
        // Logout only reports a target through the Navigator, and following that target signs the
        // session out and lands on the site root.
        await navigator.Logout(provider);
        Assert.Equal("http://localhost/", await session.NavigateAsync(navigator.LastUri));

        // This fetch after sign-out returns an anonymous user with no claims and makes the second
        // announcement.
        var signedOut = await provider.FetchUserAsync();
        Assert.False(signedOut.Identity!.IsAuthenticated);
        Assert.Empty(signedOut.Claims);
        Assert.Equal([true, false], changes.Select(user => user.Identity!.IsAuthenticated));
    }

    [Fact]
    public async Task State_is_cached_until_the_user_is_fetched_again()
    {
        using var session = new BffSession(backend);
        var account = await session.SignInAsync("individual");
        var provider = session.Provider;
        var resolver = session.Services.GetRequiredService<IUserIdentityResolver>();
        var changes = 0;
        provider.AuthenticationStateChanged += _ => changes++;
        bool Verified(ClaimsPrincipal user) => resolver.HasVerifiedEmail(user.Claims.ToList());

        Assert.False(Verified((await provider.GetAuthenticationStateAsync()).User));
        // The flag changes only in the backend's store, so the client's cached claims still say
        // unverified until a fetch.
        session.Store.SetEmailVerified(account.UserId, true);

        Assert.False(Verified((await provider.GetAuthenticationStateAsync()).User));

        // The fetch replaces the cache with this same instance, which both later reads return.
        var fetched = await provider.FetchUserAsync();
        Assert.True(Verified(fetched));
        Assert.Same(fetched, provider.GetCachedUser());
        Assert.Same(fetched, (await provider.GetAuthenticationStateAsync()).User);

        // Fetching the same claims again announces no change.
        await provider.FetchUserAsync();
        // One announcement comes from the fetch that brought the verified claim and one from the
        // earlier read; the repeated fetch adds none.
        Assert.Equal(2, changes);
    }

    [Fact]
    public async Task Last_known_user_stays_while_the_bff_fails()
    {
        using var session = new BffSession(backend);
        await session.SignInAsync("individual");
        var provider = session.Provider;
        // The cache is filled before subscribing, so the count below starts at zero.
        var user = await provider.FetchUserAsync();
        var changes = 0;
        provider.AuthenticationStateChanged += _ => changes++;

        session.BffDown = true;

        // A failing fetch hands back the last known principal instance unchanged and announces
        // nothing.
        Assert.Same(user, await provider.FetchUserAsync());
        Assert.Equal(0, changes);
    }

    [Fact]
    public async Task Support_operating_an_individual_account_sees_that_account_and_its_email()
    {
        // A separate session signs in the individual to be operated on, so the two users do not
        // share cookies.
        using var client = new BffSession(backend);
        var individual = await client.SignInAsync("individual");

        using var session = new BffSession(backend);
        var support = await session.SignInAsync("support");
        var provider = session.Provider;
        // Gives the provider two email lookups. The first maps an individual id to its email
        // through the Store, and the second returns null, so only an individual account can supply
        // an email.
        provider.ConfigureEmailResolvers(
            id => Task.FromResult(session.Store.FindByIndividualId(id)?.Email),
            _ => Task.FromResult<string?>(null));

        var navigator = new Navigator("http://localhost/support/dashboard");
        // Feature.Transactions picks the landing page, which is checked on the next line.
        navigator.SelectIndividualAccount(individual.UserId.ToString(), individual.IndividualId!.Value.ToString(), Feature.Transactions);
        Assert.Equal("http://localhost/individual/transactions", await session.NavigateAsync(navigator.LastUri));

        // A fresh fetch after the navigation picks up the claims that selecting the account
        // produced.
        var claims = (await provider.FetchUserAsync()).Claims.ToList();
        var resolver = session.Services.GetRequiredService<IUserIdentityResolver>();

        Assert.True(resolver.IsImpersonating(claims));
        Assert.Equal(individual.UserId.ToString(), resolver.GetUserId(claims));
        // GetUserId and GetEmail report the operated account, while GetOriginalEmail and
        // GetUserRole keep the support user's own.
        Assert.Equal(individual.Email, resolver.GetEmail(claims));
        Assert.Equal(support.Email, resolver.GetOriginalEmail(claims));
        Assert.Equal("support", resolver.GetUserRole(claims));
    }
}
