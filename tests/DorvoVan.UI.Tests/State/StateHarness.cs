using System.Net;
using Bunit;
using Bunit.TestDoubles;
using DorvoVan.Common;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web;
using DorvoVan.UI.Infrastructure.Configuration;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Infrastructure.Middleware;
using DorvoVan.UI.Tests.Support;
using Fluxor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Mvc.Testing.Handlers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Logging;
using Xunit;

namespace DorvoVan.UI.Tests.State;

/// <summary>
/// The Fluxor store with the services the program registers (Program.Configure: AddState, the API
/// clients over ApiHttpClient, the realtime handlers), its HTTP going through the stand-in host as a
/// signed-in individual, and API errors recorded instead of shown.
/// </summary>
public sealed class StateHarness : BunitContext
{
    public const string BaseAddress = "http://localhost/";

    private readonly BackendFactory _backend;
    private readonly CookieContainer _cookies = new();

    private StateHarness(BackendFactory backend) => _backend = backend;

    public SignedInUser User { get; private set; } = null!;

    public RecordingErrorHandler Errors { get; } = new();

    public IDispatcher Dispatcher => Services.GetRequiredService<IDispatcher>();

    public TState State<TState>() => Services.GetRequiredService<IState<TState>>().Value;

    public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    public static async Task<StateHarness> StartAsync(BackendFactory backend)
    {
        var harness = new StateHarness(backend);
        harness.User = await backend.SignInAsync(cookies: harness._cookies);
        harness.Configure();
        await harness.Get<IStore>().InitializeAsync();
        return harness;
    }

    private void Configure()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.RemoveAll<AuthenticationStateProvider>();
        Services.RemoveAll<IAuthorizationService>();
        Services.RemoveAll<IAuthorizationPolicyProvider>();
        Services.RemoveAll<HttpClient>();

        Services.AddScoped(_ => new HttpClient(Browser()) { BaseAddress = new Uri(BaseAddress) });
        Services.Configure(new AppConfig("Development", BaseAddress, string.Empty, LogLevel.Warning, string.Empty,
            string.Empty, string.Empty, false, false, new Dictionary<ExportType, ReportAffiliate>(), 0));
        Services.ConfigureAll<HttpClientFactoryOptions>(options =>
            options.HttpMessageHandlerBuilderActions.Add(builder => builder.PrimaryHandler = Browser()));
        // Registered after the program's ones, so the store gets these.
        Services.AddScoped<IApiRequestErrorHandler>(_ => Errors);
        Services.AddScoped<LoggingMiddleware, UnloggedActions>();

        var host = Services.GetRequiredService<BunitWebAssemblyHostEnvironment>();
        host.Environment = "Development";
        host.BaseAddress = BaseAddress;
        Services.GetRequiredService<IHostAuthenticationStateProvider>().ConfigureEmailResolvers(
            async id => (await Services.GetRequiredService<UserServiceClient>().GetIndividualAsync(id)).Email,
            async id => (await Services.GetRequiredService<UserServiceClient>().GetAgentAsync(id)).Email);
    }

    private HttpMessageHandler Browser() => new CookieContainerHandler(_cookies) { InnerHandler = _backend.Server.CreateHandler() };

    /// <summary>Waits for effects: polls until the condition holds, fails after ten seconds.</summary>
    public static async Task Until(Func<bool> condition, string what)
    {
        for (var i = 0; i < 500; i++)
        {
            if (condition())
                return;
            await Task.Delay(20);
        }
        Assert.Fail($"Timed out waiting for {what}.");
    }
}

/// <summary>
/// LoggingMiddleware dumps each action as JSON, reading TaskCompletionSource&lt;T&gt;.Task.Result of
/// pending actions. The browser's single-threaded runtime refuses that wait and the dump skips the
/// member; on the test's thread pool it blocks the dispatch for good. The tests log no actions.
/// </summary>
public sealed class UnloggedActions(ILogger<LoggingMiddleware> logger) : LoggingMiddleware(logger)
{
    public override void BeforeDispatch(object action)
    {
    }
}

/// <summary>The API error handler of the program, replaced by one that records what effects hand it.</summary>
public sealed class RecordingErrorHandler : IApiRequestErrorHandler
{
    private readonly List<(ApiException Exception, bool Silent)> _calls = new();

    public IReadOnlyList<(ApiException Exception, bool Silent)> Calls
    {
        get { lock (_calls) return _calls.ToList(); }
    }

    public ValueTask<bool> TryHandleError(ApiException ex, bool silent = false)
    {
        lock (_calls)
            _calls.Add((ex, silent));
        return ValueTask.FromResult(false);
    }
}
