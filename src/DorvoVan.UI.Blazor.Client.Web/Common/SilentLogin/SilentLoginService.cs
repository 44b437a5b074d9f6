/*
 * Connects a JavaScript silent-login routine to the app state. InitializeSilentLogin hands the
 * script a .NET reference to this instance. When the script calls SilentLoginSuccess back, the
 * service fetches the user from the authentication provider and dispatches two actions: one to
 * load the user from its claims and one to move onboarding to its final step.
 */
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToFinalStep;
using DorvoVan.UI.State.Features.User.Core.Actions.LoadUser;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Client.Web.Common.SilentLogin;

public class SilentLoginService : ISilentLoginService
{
    private IJSRuntime _jsRuntime;
    private IHostAuthenticationStateProvider _authenticationStateProvider;
    private IDispatcher _dispatcher;

    public SilentLoginService(IJSRuntime jsRuntime, IHostAuthenticationStateProvider authenticationStateProvider, IDispatcher dispatcher)
    {
        _jsRuntime = jsRuntime;
        _authenticationStateProvider = authenticationStateProvider;
        _dispatcher = dispatcher;
    }

    public async Task InitializeSilentLogin()
    {
        await _jsRuntime.InvokeVoidAsync("SilentLogin.initializeSilentLogin", DotNetObjectReference.Create(this));
    }

    [JSInvokable("SilentLoginSuccess")]
    public async Task SilentLoginSuccess()
    {
        var claimsPrincipal = await _authenticationStateProvider.FetchUserAsync();
        // Returns without dispatching either action when no principal comes back or when it
        // carries no claims.
        if (claimsPrincipal?.Claims.Any() != true)
        {
            return;
        }

        _dispatcher.Dispatch(new LoadUserAction
        {
            Claims = claimsPrincipal.Claims.ToList(),
        });

        _dispatcher.Dispatch(new OnboardingToFinalStepAction());
    }
}
