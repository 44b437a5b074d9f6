using System.Net;
using DorvoVan.Stubs.Backend.Bff;
using DorvoVan.UI.Infrastructure.Security;
using DorvoVan.UI.Infrastructure.Security.Clients;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.Infrastructure.Security.Providers;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.Mvc.Testing.Handlers;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DorvoVan.UI.Tests.Infrastructure;

/// <summary>
/// One browser's view of the stand-in backend: a cookie jar shared by the sign-in form calls and
/// the client services registered through part 003's own registration code.
/// </summary>
internal sealed class BffSession : IDisposable
{
    private readonly WebApplicationFactory<Program> _backend;
    private readonly CookieContainer _cookies = new();
    private readonly HttpClient _browser;
    private readonly ServiceProvider _services;

    public BffSession(WebApplicationFactory<Program> backend)
    {
        _backend = backend;
        _browser = new HttpClient(Jar()) { BaseAddress = backend.Server.BaseAddress };

        var services = new ServiceCollection();
        services.AddLogging();
        services.AddClientAuthorization();
        services.AddIdentityResolvers();
        services.AddAuthorizationHandlers();
        services.AddBffHttpClient(backend.Server.BaseAddress.ToString());
        services.AddHttpClient<BffHttpClient>().ConfigurePrimaryHttpMessageHandler(() => new Outage(this) { InnerHandler = Jar() });
        _services = services.BuildServiceProvider();
    }

    /// <summary>While set, every call to the BFF fails with 503.</summary>
    public bool BffDown { get; set; }

    public IServiceProvider Services => _services;

    public HostAuthenticationStateProvider Provider =>
        (HostAuthenticationStateProvider)_services.GetRequiredService<AuthenticationStateProvider>();

    public AccountStore Store => _backend.Services.GetRequiredService<AccountStore>();

    /// <summary>Signs in through the bff/login form; returns the account the stand-in holds.</summary>
    public async Task<Account> SignInAsync(string accountType, string? email = null)
    {
        email ??= $"{accountType}-{Guid.NewGuid():N}@example.com";
        using var response = await _browser.PostAsync("bff/login", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["email"] = email,
            ["accountType"] = accountType,
            ["returnUrl"] = "/",
        }));
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        return Store.FindByEmail(email)!;
    }

    /// <summary>Follows a bff/login or bff/logout address as the browser does; returns where the BFF sends it next.</summary>
    public async Task<string> NavigateAsync(string url)
    {
        using var response = await _browser.GetAsync(url);
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        return response.Headers.Location!.OriginalString;
    }

    public void Dispose()
    {
        _services.Dispose();
        _browser.Dispose();
    }

    private CookieContainerHandler Jar() => new(_cookies) { InnerHandler = _backend.Server.CreateHandler() };

    private sealed class Outage(BffSession session) : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            session.BffDown
                ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.ServiceUnavailable))
                : base.SendAsync(request, cancellationToken);
    }
}
