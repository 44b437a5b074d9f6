/*
 * Root Blazor component that ties sign-in state to the realtime connection and user loading, keeps
 * the saved authentication state fresh on a timer, cancels in-flight API calls when the page is
 * hidden, and renders the application shell. OnInitializedAsync subscribes to authentication
 * changes, requests the state once, starts the refresh timer, initializes the window service and
 * hooks the page-hide event. HandleAuthenticationStateChanged loads the user and opens the
 * realtime connection for a signed-in user, or closes it otherwise. The realtime startup and
 * CancelApiClientsRequests share _cancellationTokenSource, which is cancelled and replaced on each
 * page hide. DisposeAsync sets _disposed so a late authentication callback cannot reopen the
 * connection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Snackbar;
using DorvoVan.UI.Blazor.Components.Services.PageHide;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.BlockchainImporterService;
using DorvoVan.UI.API.Clients.FileImporterService;
using DorvoVan.UI.API.Clients.HistoricalService;
using DorvoVan.UI.API.Clients.PlatformsService;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Analytics.Components;
using DorvoVan.UI.State.Features.User.Core.Actions.LoadUser;
using DorvoVan.UI.State.Infrastructure.Realtime.Abstractions;
using DorvoVan.UI.State.Infrastructure.Realtime.Options;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using Fluxor;
using Fluxor.Blazor.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.SignalR.Client;

namespace DorvoVan.UI.Blazor.Client.Web
{
    public class App : ComponentBase, IAsyncDisposable
    {
        /// <summary>
        /// Used for both the Authorizing and NotAuthorized states of AuthorizeRouteView, so a user
        /// who is not authorized sees this spinner rather than a message.
        /// </summary>
        private const string LoadingMarkup =
            "<div class=\"flex items-center justify-center w-screen min-h-screen bg-primary-400\"><div class=\"sk-wave\"><div class=\"sk-wave-rect\"></div>\n                                <div class=\"sk-wave-rect\"></div>\n                                <div class=\"sk-wave-rect\"></div>\n                                <div class=\"sk-wave-rect\"></div>\n                                <div class=\"sk-wave-rect\"></div></div></div>";

        /// <summary>
        /// A fresh source replaces this one after each page hide. Its token is handed to the
        /// realtime connection and cancelled on page hide.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new();

        /// <summary>
        /// Null until OnInitializedAsync creates it, so DisposeAsync checks for null before
        /// disposing.
        /// </summary>
        private Timer? _timer;

        /// <summary>
        /// Set first in DisposeAsync and checked in the authentication handler, so a callback
        /// arriving after teardown returns before opening a new connection.
        /// </summary>
        private bool _disposed;

        [Inject] public required AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        [Inject] public required IRealtimeService RealtimeService { get; set; }

        [Inject] public required IWebAssemblyHostEnvironment HostEnvironment { get; set; }

        [Inject] public required IDispatcher Dispatcher { get; set; }

        [Inject] public required IOptions<SignalrOptions> SignalR { get; set; }

        [Inject] public required ILogger<App> Logger { get; set; }

        [Inject] public required IWindowService WindowService { get; set; }

        [Inject] public required IServiceScopeFactory ServiceScopeFactory { get; set; }

        [Inject] public required PageHideService PageHideService { get; set; }

        /// <summary>
        /// Declared async void to match the AuthenticationStateChanged event, so nothing awaits it
        /// and the provider does not see exceptions raised after the await.
        /// </summary>
        private async void HandleAuthenticationStateChanged(Task<AuthenticationState> authenticationState)
        {
            Logger.LogInformation("Auth State Changed callback triggered");
            var authState = await authenticationState;
            var user = authState.User;

            // Close the realtime service connection when the user is not authenticated
            if (user.Identity?.IsAuthenticated != true)
            {
                // The early return is taken whether or not a live connection had to be closed, so
                // the user load below does not run for a signed-out user.
                if (!RealtimeService.IsDisposed)
                {
                    Logger.LogInformation("Attempting to close realtime service connection");
                    await RealtimeService.DisposeAsync();
                }
                return;
            }

            // Runs on every authenticated change, including when the connection is already open,
            // so the user is reloaded from the latest claims each time.
            Dispatcher.Dispatch(new LoadUserAction { Claims = user.Claims.ToList() });

            HubConnectionState currentState = RealtimeService.GetState();

            // Only reconnect signalr if it's not already connected or connecting
            if (_disposed || currentState is HubConnectionState.Connected or HubConnectionState.Connecting
                or HubConnectionState.Reconnecting)
            {
                return;
            }

            Logger.LogInformation("Attempting to open realtime service connection");
            // Uses the current token source; if a page hide has cancelled it, the token passed
            // here comes from the replacement source.
            await RealtimeService.InitializeAsync(_cancellationTokenSource.Token);
        }

        protected override async Task OnInitializedAsync()
        {
            Logger.LogDebug("Version: {Version}", GetType().Assembly.GetName().Version);
            Logger.LogDebug("Environment -> {HostEnvironmentEnvironment}", HostEnvironment.Environment);
            Logger.LogDebug("Base Address -> {HostEnvironmentBaseAddress}", HostEnvironment.BaseAddress);
            Logger.LogDebug("SignalR URI -> {ValueHubUri}", SignalR.Value.HubUri);

            // Subscribing before the first state request means a change notified during that
            // request reaches the handler.
            AuthenticationStateProvider.AuthenticationStateChanged += HandleAuthenticationStateChanged;

            // The returned state is discarded here; signed-in work happens in the handler.
            await AuthenticationStateProvider.GetAuthenticationStateAsync();

            // Set up background timer to refresh the authentication token every 10 minutes
            // This refreshes the saved authentication state in local storage even if the user isn't making API calls
            _timer = new Timer(
                callback: _ => AuthenticationStateProvider.GetAuthenticationStateAsync(),
                state: null,
                dueTime: TimeSpan.FromMinutes(1),
                period: TimeSpan.FromMinutes(10)
            );

            await WindowService.Initialize();
            
            PageHideService.PageHideHandler += PageHideHandler;

            // Reads the build date from the assembly title attribute; when the attribute is
            // missing the value is null and "Unknown" is logged.
            var buildDate = typeof(Program).Assembly.GetCustomAttributes(false)
                .OfType<AssemblyTitleAttribute>().FirstOrDefault()?.Title;

            Logger.LogInformation("Build Date: {BuildDate}", buildDate ?? "Unknown");
        }

        /// <summary>
        /// Forwards every page hide to CancelApiClientsRequests, which also resets the realtime
        /// token source.
        /// </summary>
        private void PageHideHandler(object? sender, PageHideArgs e)
        {
            CancelApiClientsRequests();
        }
        
        /// <summary>
        /// The flag is set before the awaits so an authentication callback running meanwhile takes
        /// its early return instead of reconnecting.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _disposed = true;

            AuthenticationStateProvider.AuthenticationStateChanged -= HandleAuthenticationStateChanged;

            if (_timer is not null)
            {
                await _timer.DisposeAsync();
            }

            // The same IsDisposed guard as the signed-out path in the handler, so the realtime
            // service is not disposed twice.
            if (!RealtimeService.IsDisposed)
            {
                await RealtimeService.DisposeAsync();
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Resolves each client from a newly created scope and cancels its pending requests; if any
        /// client is not registered, GetRequiredService throws and the token source below is not
        /// cancelled or replaced.
        /// </summary>
        public void CancelApiClientsRequests()
        {
            IServiceProvider scope = ServiceScopeFactory.CreateScope().ServiceProvider;

            scope.GetRequiredService<ApiImporterServiceClient>().CancelPendingRequests();
            scope.GetRequiredService<AssetServiceClient>().CancelPendingRequests();
            scope.GetRequiredService<BillingServiceClient>().CancelPendingRequests();
            scope.GetRequiredService<BlockchainImporterServiceClient>().CancelPendingRequests();
            scope.GetRequiredService<FileImporterServiceClient>().CancelPendingRequests();
            scope.GetRequiredService<PlatformsServiceClient>().CancelPendingRequests();
            scope.GetRequiredService<ReportServiceClient>().CancelPendingRequests();
            scope.GetRequiredService<HistoricalServiceClient>().CancelPendingRequests();
            scope.GetRequiredService<TransactionsServiceClient>().CancelPendingRequests();
            scope.GetRequiredService<UserServiceClient>().CancelPendingRequests();
            
            // Cancels the token held by the realtime startup, then installs a fresh source so a
            // later InitializeAsync does not receive an already-cancelled token.
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Sequence numbers are fixed constants so the renderer can match frames between renders;
        /// they increase within each builder and skip the close calls.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // NavigationTracker sits outside the error boundary, so it stays rendered when the
            // boundary catches an error from its content.
            builder.OpenComponent<NavigationTracker>(0);
            builder.CloseComponent();

            // StoreInitializer and the cascading authentication state are both inside this
            // boundary, so an error from either is handled by it.
            builder.OpenComponent<CLErrorBoundary>(2);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(boundaryBuilder =>
            {
                boundaryBuilder.OpenComponent<StoreInitializer>(4);
                boundaryBuilder.CloseComponent();

                boundaryBuilder.OpenComponent<CascadingAuthenticationState>(6);
                boundaryBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(authBuilder =>
                {
                    authBuilder.OpenComponent<Router>(8);
                    // Routes are discovered in the Program assembly; PreferExactMatches is passed
                    // as true.
                    authBuilder.AddComponentParameter(9, "AppAssembly", typeof(Program).Assembly);
                    authBuilder.AddComponentParameter(10, "PreferExactMatches", true);
                    // For each matched route the modal, snackbar, browser check and silent login
                    // components render beside the authorized view of that route.
                    authBuilder.AddAttribute(11, "Found", (RenderFragment<RouteData>)(routeData => foundBuilder =>
                    {
                        foundBuilder.OpenComponent<ModalProvider>(12);
                        foundBuilder.CloseComponent();

                        foundBuilder.OpenComponent<SnackbarProvider>(14);
                        foundBuilder.CloseComponent();

                        foundBuilder.OpenComponent<BrowserCompatabilityChecker>(16);
                        foundBuilder.CloseComponent();

                        foundBuilder.OpenComponent<Common.SilentLogin.SilentLoginComponent>(18);
                        foundBuilder.CloseComponent();

                        foundBuilder.OpenComponent<AuthorizeRouteView>(20);
                        foundBuilder.AddComponentParameter(21, "RouteData", routeData);
                        foundBuilder.AddAttribute(22, "Authorizing",
                            (RenderFragment)(loadingBuilder => loadingBuilder.AddMarkupContent(23, LoadingMarkup)));
                        foundBuilder.AddAttribute(24, "NotAuthorized",
                            (RenderFragment<AuthenticationState>)(_ => loadingBuilder => loadingBuilder.AddMarkupContent(25, LoadingMarkup)));
                        foundBuilder.CloseComponent();
                    }));
                    // An unmatched path renders Common.Index instead of a not-found message.
                    authBuilder.AddAttribute(26, "NotFound", (RenderFragment)(notFoundBuilder =>
                    {
                        notFoundBuilder.OpenComponent<Common.Index>(27);
                        notFoundBuilder.CloseComponent();
                    }));
                    authBuilder.CloseComponent();
                }));
                boundaryBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
