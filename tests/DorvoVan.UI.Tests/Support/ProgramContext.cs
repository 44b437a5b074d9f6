using System.Net;
using System.Reflection;
using Bunit;
using Bunit.TestDoubles;
using DorvoVan.Common;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Client.Web.Common.SilentLogin;
using DorvoVan.UI.Infrastructure.Configuration;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Infrastructure.Realtime.Options;
using Fluxor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Mvc.Testing.Handlers;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Tests.Support;

/// <summary>
/// The program as a browser runs it, in bunit: a user signed in to the stand-in host, the services
/// registered by the program's own <c>Program.Configure</c> with the settings Main reads, every
/// HttpClient of the factory sending through the test server with the signed-in cookie jar, and the
/// Fluxor store initialised.
/// </summary>
public sealed class ProgramContext : BunitContext
{
    public const string BaseAddress = "http://localhost/";

    private readonly BackendFactory _backend;
    private readonly CookieContainer _cookies = new();
    private HubConnection? _hub;

    private ProgramContext(BackendFactory backend)
    {
        _backend = backend;
    }

    public SignedInUser User { get; private set; } = null!;

    public BackendFactory Backend => _backend;

    public IDispatcher Dispatcher => Services.GetRequiredService<IDispatcher>();

    public BunitNavigationManager Navigation => Services.GetRequiredService<BunitNavigationManager>();

    public TState State<TState>() => Services.GetRequiredService<IState<TState>>().Value;

    public TService Get<TService>() where TService : notnull => Services.GetRequiredService<TService>();

    /// <summary>Signs in an account of the given type (none: a visitor) and builds the program's services around that browser.</summary>
    public static async Task<ProgramContext> StartAsync(BackendFactory backend, string? accountType = "individual",
        string environment = "Development")
    {
        var context = new ProgramContext(backend);
        if (accountType is not null)
            context.User = await backend.SignInAsync(accountType, cookies: context._cookies);
        context.Configure(environment);
        await context.Services.GetRequiredService<IStore>().InitializeAsync();
        return context;
    }

    private void Configure(string environment)
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        JSInterop.AddInvocationHandler(new SilentLoginFrame(this));
        // The browser the tests stand for is a supported one (the program's isValidBrowser glue).
        JSInterop.Setup<bool>("isValidBrowser").SetResult(true);
        // The stand-in Segment script that index.html loads has initialised.
        JSInterop.Setup<bool>("getAnalyticsInitialized").SetResult(true);
        // The VirtualScroll's JS object (components.js initializeTransactionsList) measures a desktop window.
        JSInterop.Setup<int>("getWindowWidth").SetResult(1280);
        JSInterop.Setup<int>("getWindowHeight").SetResult(800);
        JSInterop.Setup<DomMeasurements>("getAllMeasurements").SetResult(new DomMeasurements { ScrollBoxHeight = 600, ScrollBoxHeaderFooterHeight = 80 });

        // The settings file Main fetches from the client's wwwroot, read as Main reads it.
        var settings = new ConfigurationBuilder()
            .AddJsonFile(Path.Combine(AppContext.BaseDirectory, $"appsettings.{environment}.json"), optional: true)
            .Build();
        var config = new AppConfig(
            environment,
            BaseAddress,
            settings.GetValue<string?>("SentryDsn") ?? string.Empty,
            settings.GetValue<LogLevel>("Logging:LogLevel:Default"),
            settings.GetValue<string?>("StripePublicKey") ?? string.Empty,
            settings.GetValue<string?>("AppDisplayName") ?? string.Empty,
            settings.GetValue<string?>("CannyAppId") ?? string.Empty,
            settings.GetValue<bool>("UseReduxDevTools"),
            settings.GetValue<bool>("EnableTaxConsultationMenuItem"),
            settings.GetSection("ReportAffiliates").Get<Dictionary<ExportType, ReportAffiliate>>()
            ?? new Dictionary<ExportType, ReportAffiliate>(),
            settings.GetValue<int>("SafeHarborReportYear"));

        // bunit's placeholders would win over the program's TryAdd registrations.
        Services.RemoveAll<AuthenticationStateProvider>();
        Services.RemoveAll<IAuthorizationService>();
        Services.RemoveAll<IAuthorizationPolicyProvider>();
        Services.RemoveAll<HttpClient>();

        // Main's single HttpClient on the client's base address.
        Services.AddScoped(_ => new HttpClient(Browser()) { BaseAddress = new Uri(BaseAddress) });
        Services.Configure(config);
        Services.ConfigureAll<HttpClientFactoryOptions>(options =>
            options.HttpMessageHandlerBuilderActions.Add(builder => builder.PrimaryHandler = Browser()));

        var host = Services.GetRequiredService<BunitWebAssemblyHostEnvironment>();
        host.Environment = environment;
        host.BaseAddress = BaseAddress;

        // What Main's ConfigureAuthStateProviderHooks does on the built host.
        Services.GetRequiredService<IHostAuthenticationStateProvider>().ConfigureEmailResolvers(
            async id => (await Services.GetRequiredService<UserServiceClient>().GetIndividualAsync(id)).Email,
            async id => (await Services.GetRequiredService<UserServiceClient>().GetAgentAsync(id)).Email);
    }

    /// <summary>The browser's connection to the stand-in host: its cookie jar over the test server.</summary>
    private HttpMessageHandler Browser() => new CookieContainerHandler(_cookies) { InnerHandler = _backend.Server.CreateHandler() };

    /// <summary>Marks the signed-in individual's onboarding done in the stand-in, as completing it does.</summary>
    public async Task<ProgramContext> OnboardedAsync()
    {
        await new UserServiceClient(User.Http).UpdateUserStateAsync(User.UserId.ToString(),
            new UpdateUserStateCommand { RequiresOnboarding = false });
        return this;
    }

    /// <summary>Renders the program's root component at the given route, as the browser opens it.</summary>
    public IRenderedComponent<App> RenderApp(string route)
    {
        Navigation.NavigateTo(route);
        return Render<App>();
    }

    /// <summary>
    /// Opens the realtime connection to the stand-in hub through the test server, with the event
    /// subscriptions the program registered (its SignalrOptions), dispatching into this store.
    /// </summary>
    public async Task ConnectRealtimeAsync()
    {
        var options = Services.GetRequiredService<IOptions<SignalrOptions>>().Value;
        _hub = new HubConnectionBuilder()
            .WithUrl(options.HubUri, o =>
            {
                o.Transports = HttpTransportType.LongPolling;
                o.HttpMessageHandlerFactory = _ => Browser();
            })
            .Build();
        using var timeout = new CancellationTokenSource(Ui.Patience);
        await _hub.StartAsync(timeout.Token);
        var subscriptions = (System.Collections.IEnumerable)typeof(SignalrOptions)
            .GetProperty("Subscriptions", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(options)!;
        foreach (Delegate subscribe in subscriptions)
            subscribe.DynamicInvoke(_hub, Dispatcher);
    }

    /// <summary>
    /// Plays the browser side of the program's SilentLogin.initializeSilentLogin glue (wwwroot/js/app.js):
    /// the hidden frame loads bff/login?prompt=none with the session cookie, then the parent calls
    /// SilentLoginService.SilentLoginSuccess.
    /// </summary>
    private sealed class SilentLoginFrame(ProgramContext program) : JSRuntimeInvocationHandlerBase<Microsoft.JSInterop.Infrastructure.IJSVoidResult>(
        new InvocationMatcher(i => i.Identifier == "SilentLogin.initializeSilentLogin"), isCatchAllHandler: false)
    {
        public override bool IsVoidResultHandler => true;

        protected override Task<Microsoft.JSInterop.Infrastructure.IJSVoidResult> HandleAsync(JSRuntimeInvocation invocation)
        {
            var service = ((DotNetObjectReference<SilentLoginService>)invocation.Arguments[0]!).Value;
            _ = Task.Run(async () =>
            {
                using var frame = new HttpClient(program.Browser()) { BaseAddress = new Uri(BaseAddress) };
                (await frame.GetAsync("bff/login?prompt=none&returnUrl=%2F%3FsilentLogin%3Dtrue")).Dispose();
                await service.SilentLoginSuccess();
            });
            return Task.FromResult<Microsoft.JSInterop.Infrastructure.IJSVoidResult>(null!);
        }
    }

    protected override async ValueTask DisposeAsyncCore()
    {
        if (_hub is not null)
            await _hub.DisposeAsync();
        await base.DisposeAsyncCore();
    }
}
