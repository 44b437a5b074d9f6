/*
 * Starts the Blazor WebAssembly client. It creates one HttpClient pointed at the host's base
 * address, uses it to fetch an environment-specific JSON settings file, and binds the resulting
 * configuration into a single AppConfig. That config seeds Sentry monitoring, tagged with the
 * assembly version, and is passed to the Configure extension, which registers client services,
 * Fluxor state, logging and the many realtime and analytics handlers. After the host is built, the
 * registered error processor is attached to Sentry's scope and the app runs; a failure inside the
 * try block is reported and flushed before being rethrown, and the monitoring scope is then
 * disposed.
 */
using DorvoVan.Common;
using DorvoVan.UI.Blazor.Client.Web.Configuration;
using DorvoVan.UI.Blazor.Components.Extensions;
using DorvoVan.UI.Infrastructure.Configuration;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Configuration.Extensions;
using DorvoVan.UI.Infrastructure.Monitoring;
using DorvoVan.UI.Infrastructure.Monitoring.Abstractions;
using DorvoVan.UI.Infrastructure.Monitoring.Settings;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.State;
using Fluxor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sentry;
using Monitor = DorvoVan.UI.Infrastructure.Monitoring.Monitor;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DorvoVan.UI.Tests")]

namespace DorvoVan.UI.Blazor.Client.Web;

public static class Program
{
    /// <summary>
    /// CSS selector of the host-page element that the App root component is mounted into.
    /// </summary>
    private const string App = "#app";

    public static async Task Main(string[] args)
    {
        var builder = WebAssemblyHostBuilder.CreateDefault(args);

        // One client for the whole app: it fetches the settings file below and is registered with
        // a factory that always returns this same instance, so every consumer resolving HttpClient
        // gets it, with relative URLs resolved against the host base address.
        var http = new HttpClient
        {
            BaseAddress = new Uri(builder.HostEnvironment.BaseAddress),
        };

        builder.Services.AddScoped(_ => http);

        // The file name follows the host environment, for example "appsettings.Production.json"
        // when the environment is Production. A failed response is skipped, so a fallback page is
        // never read as JSON below.
        using var response = await http.GetAsync($"appsettings.{builder.HostEnvironment.Environment}.json");
        // The body stream is opened before the status check, and both it and the response are
        // disposed when Main returns; the stream is only handed to configuration when the request
        // succeeded.
        await using var stream = await response.Content.ReadAsStreamAsync();

        if (response.IsSuccessStatusCode)
            builder.Configuration.AddJsonStream(stream);

        // Missing keys fall back instead of failing: strings become empty, the two flags false,
        // SafeHarborReportYear 0 and the log level default(LogLevel), which is Trace.
        // ReportAffiliates is bound as a dictionary keyed by ExportType, and an absent section
        // yields an empty dictionary rather than null.
        var c = new AppConfig(
            builder.HostEnvironment.Environment,
            builder.HostEnvironment.BaseAddress,
            builder.Configuration.GetValue<string?>("SentryDsn") ?? string.Empty,
            builder.Configuration.GetValue<LogLevel>("Logging:LogLevel:Default"),
            builder.Configuration.GetValue<string?>("StripePublicKey") ?? string.Empty,
            builder.Configuration.GetValue<string?>("AppDisplayName") ?? string.Empty,
            builder.Configuration.GetValue<string?>("CannyAppId") ?? string.Empty,
            builder.Configuration.GetValue<bool>("UseReduxDevTools"),
            builder.Configuration.GetValue<bool>("EnableTaxConsultationMenuItem"),
            builder.Configuration.GetSection("ReportAffiliates").Get<Dictionary<ExportType, ReportAffiliate>>()
            ?? new Dictionary<ExportType, ReportAffiliate>(),
            builder.Configuration.GetValue<int>("SafeHarborReportYear")
        );

        var version = typeof(Program).Assembly.GetName().Version ?? throw new Exception("Invalid Version");

        // The returned scope is kept so the finally block can dispose it once the app stops or
        // fails.
        var monitorScope = Monitor.Initialize(
            new SentrySettings(c.SentryDsn),
            c.Environment,
            $"{version.Major}.{version.Minor}.{version.Build}"
        );

        try
        {
            // App mounts at the "#app" element, and HeadOutlet is appended after the existing head
            // content, which lets components such as PageTitle write into the document head.
            builder.RootComponents.Add<App>(App);
            builder.RootComponents.Add<HeadOutlet>("head::after");

            // All registrations must happen here, before Build, because the service collection
            // cannot be changed once the host is built.
            builder.Services.Configure(c);
            
            // The auth-state hooks are applied to the built host before any service is resolved
            // from it in Main.
            var app = builder.Build().ConfigureAuthStateProviderHooks();
            
            // Resolved once from app.Services and added as an exception processor on Sentry's
            // current scope, so exceptions captured after this point are passed through it.
            var errorEventProcessor = app.Services.GetRequiredService<IErrorEventProcessor>();
            
            SentrySdk.ConfigureScope(scope => { scope.AddExceptionProcessor(errorEventProcessor); });

            // Completes only when the app stops; exceptions thrown from startup above or from
            // RunAsync land in the catch below.
            await app.RunAsync();
        }
        catch (Exception e)
        {
            // Sends the exception and waits up to five seconds for queued events to be delivered,
            // then rethrows with the original stack so the failure still ends startup.
            SentrySdk.CaptureException(e);
            await SentrySdk.FlushAsync(TimeSpan.FromSeconds(5));

            throw;
        }
        finally
        {
            // The null-conditional call skips disposal when Initialize returned no scope.
            monitorScope?.Dispose();
        }
    }

    /// <summary>
    /// Internal extension, reachable from the test assembly through the InternalsVisibleTo
    /// attribute above, so tests can build the same container from an AppConfig they construct.
    /// Registration order matters wherever one interface gets several implementations below.
    /// </summary>
    internal static void Configure(this IServiceCollection services, AppConfig config)
    {
        // The factory returns the instance built in Main, so IAppConfig is shared by every scope
        // and never re-read from configuration; only the interface is registered, not the concrete
        // AppConfig type.
        services.AddSingleton<IAppConfig, AppConfig>(_ => config);

        services.AddComponentServices();

        // The actual implementation can be found at Infrastructure.Security.Extensions
        services.AddClientAuthorization();
        // Both HTTP clients and the state layer take the host base address from AppConfig, so they
        // target the same origin the app was loaded from.
        services.AddBffHttpClient(config.BaseAddress);
        services.AddApiHttpClient(config.BaseAddress);
        services.AddApiClients();

        services.AddState(config.BaseAddress);

        // Fluxor scans both assemblies, so features, reducers and effects declared in either
        // project are picked up, including those for actions such as the invite load dispatched by
        // the invitation page. The three middlewares are added in this order and take part in
        // every dispatch.
        services.AddFluxor(options => options
            .ScanAssemblies(
                typeof(Program).Assembly, // For actions defined in client
                typeof(State.AssemblyMarker).Assembly // For actions defined in state
            )
            .AddMiddleware<State.Infrastructure.Middleware.LoggingMiddleware>()
            .AddMiddleware<State.Infrastructure.Middleware.PersistMiddleware>()
            .AddMiddleware<State.Infrastructure.Middleware.UnhandledExceptionMiddleware>());

        // The minimum level comes from Logging:LogLevel:Default; with that key absent it is Trace,
        // so no log entries are filtered out. The Sentry logging setup is then applied to the same
        // builder.
        services.AddLogging(loggingBuilder => loggingBuilder
            .SetMinimumLevel(config.LogLevel)
            .ConfigureSentry());

        services.AddScoped<State.Features.Individual.Import.Core.Realtime.ITokenEventStrategy,
            State.Features.Individual.Import.Core.Realtime.TokenEventStrategy>();

        // Eight ITokenUpdatedHandler implementations are registered against one interface;
        // resolving IEnumerable<ITokenUpdatedHandler> yields all of them in registration order,
        // while resolving the interface alone yields only the last one, FeaturesUpdatedHandler.
        services
            .AddScoped<State.Features.Individual.Import.Core.Realtime.ITokenUpdatedHandler,
                Features.Individual.Import.Realtime.Handlers.SuccessHandler>();

        services
            .AddScoped<State.Features.Individual.Import.Core.Realtime.ITokenUpdatedHandler,
                Features.Individual.Import.Realtime.Handlers.NotChangedHandler>();

        services
            .AddScoped<State.Features.Individual.Import.Core.Realtime.ITokenUpdatedHandler,
                Features.Individual.Import.Realtime.Handlers.ErrorHandler>();

        services
            .AddScoped<State.Features.Individual.Import.Core.Realtime.ITokenUpdatedHandler,
                Features.Individual.Import.Realtime.Handlers.CancelledHandler>();

        services
            .AddScoped<State.Features.Individual.Import.Core.Realtime.ITokenUpdatedHandler,
                Features.Individual.Import.Realtime.Handlers.AbandonedHandler>();

        services
            .AddScoped<State.Features.Individual.Import.Core.Realtime.ITokenUpdatedHandler,
                Features.Individual.Import.Realtime.Handlers.AwaitingResponseHandler>();

        services
            .AddScoped<State.Features.Individual.Import.Core.Realtime.ITokenUpdatedHandler,
                Features.Individual.Import.Realtime.Handlers.CreatedHandler>();

        services
            .AddScoped<State.Features.Individual.Import.Core.Realtime.ITokenUpdatedHandler,
                Features.Individual.Import.Realtime.Handlers.FeaturesUpdatedHandler>();

        // Five IImportFeatureHandler registrations follow the same pattern; adding a feature
        // handler means adding another registration here, not replacing an existing one.
        services
            .AddScoped<Features.Individual.Import.Realtime.Abstractions.IImportFeatureHandler,
                Features.Individual.Import.Realtime.Features.File.DuplicateFile.DuplicateFileHandler>();

        services
            .AddScoped<Features.Individual.Import.Realtime.Abstractions.IImportFeatureHandler,
                Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers.IndeterminateTickersHandler>();

        services
            .AddScoped<Features.Individual.Import.Realtime.Abstractions.IImportFeatureHandler,
                Features.Individual.Import.Realtime.Features.Automatic.Filter.AutomaticFilterHandler>();

        services
            .AddScoped<Features.Individual.Import.Realtime.Abstractions.IImportFeatureHandler,
                Features.Individual.Import.Realtime.Features.File.DuplicateTransactions.
                DuplicateTransactionsHandler>();

        services
            .AddScoped<Features.Individual.Import.Realtime.Abstractions.IImportFeatureHandler,
                Features.Individual.Import.Realtime.Features.Shared.FrozenTransactions.FrozenTransactionsHandler>();

        // Ledger-updated success and failure handlers are registered in pairs for import deletion,
        // platform account deletion and, further down, transaction deletion, so this method gives
        // each of the two interfaces three implementations.
        services
            .AddScoped<State.Features.Individual.Report.Realtime.ILedgerUpdatedSuccessHandler,
                Features.Individual.Import.Realtime.Handlers.DeleteImportSuccessHandler>();

        services
            .AddScoped<State.Features.Individual.Report.Realtime.ILedgerUpdatedFailureHandler,
                Features.Individual.Import.Realtime.Handlers.DeleteImportFailureHandler>();

        services
            .AddScoped<State.Features.Individual.Report.Realtime.ILedgerUpdatedSuccessHandler,
                Features.Individual.Import.Realtime.Handlers.DeletePlatformAccountSuccessHandler>();

        services
            .AddScoped<State.Features.Individual.Report.Realtime.ILedgerUpdatedFailureHandler,
                Features.Individual.Import.Realtime.Handlers.DeletePlatformAccountFailureHandler>();

        services.AddScoped<State.Features.Individual.Report.Realtime.IExportChangedHandler,
            Features.Individual.Dashboard.Realtime.Handlers.ExportChangedHandler>();

        // Report created, deleted and updated handlers share IReportUpdatedHandler, so a consumer
        // that needs all three must resolve the enumerable.
        services.AddScoped<State.Features.Individual.Report.Realtime.IReportUpdatedHandler,
            Features.Individual.Dashboard.Realtime.Handlers.ReportCreatedHandler>();

        services.AddScoped<State.Features.Individual.Report.Realtime.IReportUpdatedHandler,
            Features.Individual.Dashboard.Realtime.Handlers.ReportDeletedHandler>();

        services.AddScoped<State.Features.Individual.Report.Realtime.IReportUpdatedHandler,
            Features.Individual.Dashboard.Realtime.Handlers.ReportUpdatedHandler>();

        services
            .AddScoped<State.Features.Individual.Report.Realtime.ILedgerUpdatedSuccessHandler,
                Features.Individual.Common.Transactions.Realtime.Handlers.DeleteTransactionsSuccessHandler>();

        services
            .AddScoped<State.Features.Individual.Report.Realtime.ILedgerUpdatedFailureHandler,
                Features.Individual.Common.Transactions.Realtime.Handlers.DeleteTransactionsFailureHandler>();

        services.AddScoped<API.Clients.Abstractions.IApiRequestErrorHandler, Common.API.CommonErrorHandler>();

        services.AddScoped<State.Infrastructure.Services.NftPreview.INftPreviewService,
            State.Infrastructure.Services.NftPreview.NftPreviewService>();

        services.AddScoped<State.Infrastructure.Services.WalletActivity.IWalletActivityService,
            State.Infrastructure.Services.WalletActivity.WalletActivityService>();

        services.AddScoped<UI.Common.Services.JSRuntime.IJSRuntimeService, UI.Common.Services.JSRuntime.JSRuntimeService>();

        services.AddScoped<UI.Common.Services.CultureInfo.ICultureInfoProvider,
            UI.Common.Services.CultureInfo.CultureInfoProvider>();

        services.AddScoped<State.Features.User.Core.Realtime.IAuthenticationMethodsUpdatedHandler,
            State.Features.User.Core.Realtime.AuthenticationMethodsUpdatedHandler>();

        services.AddScoped<State.Features.Individual.Settings.Core.Realtime.ICreateSharedSymbolSettingErrorHandler,
            Features.Individual.Settings.Realtime.Handlers.CreateSharedSymbolSettingErrorHandler>();

        // This is an exact, case-sensitive match on the host environment name: only "Production"
        // gets Analytics, and any other value, such as Development or Staging, gets DevAnalytics.
        if (config.Environment == "Production")
            services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalytics,
                Infrastructure.Analytics.Analytics>();
        else
            services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalytics,
                Infrastructure.Analytics.DevAnalytics>();

        // The Segment and Reddit integrations are registered whatever the environment; only the
        // IAnalytics implementation above depends on it.
        services.AddScoped<Infrastructure.Analytics.Abstractions.ISegmentIntegration,
            Infrastructure.Analytics.Integrations.SegmentIntegration>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IRedditIntegration,
            Infrastructure.Analytics.Integrations.RedditIntegration>();

        // Fourteen IAnalyticsEventHandler implementations follow, and they are resolved together
        // only when the enumerable is requested.
        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.SegmentBasicReportPurchasedEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.RedditPurchaseEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.SegmentPurchaseEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.SegmentSignUpEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.RedditSignUpEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.SegmentLoginEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.ReportTransactionEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.CountryIntegrationRequestedEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.PlatformIntegrationRequestedEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.OnboardingCompleteEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.CriticalUIFailureEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.ApiErrorEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.AffiliateLinkCopiedEventHandler>();

        services.AddScoped<Infrastructure.Analytics.Abstractions.IAnalyticsEventHandler,
            Infrastructure.Analytics.EventHandlers.WarningFeedbackEventHandler>();

        services.AddScoped<Infrastructure.Canny.ICannyService, Infrastructure.Canny.CannyService>();

        services.AddScoped<Infrastructure.Configuration.Abstractions.IRouting, Infrastructure.Configuration.Routing>();

        // This is the processor that Main resolves after Build and attaches to Sentry's scope.
        services.AddScoped<Infrastructure.Monitoring.Abstractions.IErrorEventProcessor,
            Configuration.ErrorEventProcessor>();

        services.AddScoped<Features.Individual.Import.Services.IImportService,
            Features.Individual.Import.Services.ImportService>();

        // Registered as a singleton by its concrete type, with no interface, so consumers request
        // PageHideService directly and share one instance.
        services.AddSingleton<Components.Services.PageHide.PageHideService>();

        // The interface comes from the State namespace, while the implementation comes from this
        // client's Common namespace.
        services.AddScoped<State.Services.ISilentLoginService, Common.SilentLogin.SilentLoginService>();
    }
}
