/*
 * On initialization, checks the authentication state and renders no markup of its own.
 * Authenticated users are sent home by dispatching NavigateToHomepageAction. Everyone else goes to
 * login, through the identity provider named by Idp when it is set.
 */
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.User.Core.Actions.NavigateToHomepage;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

public class RedirectToLogin : ComponentBase
{
    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    [Inject]
    public IHostAuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;

    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Parameter]
    public string? Idp { get; set; }

    protected override async Task OnInitializedAsync()
    {
        var authenticationState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
        // A null Identity is treated as not authenticated and leads to login.
        if (authenticationState.User.Identity?.IsAuthenticated ?? false)
        {
            Dispatcher.Dispatch(new NavigateToHomepageAction());
        }
        else
        {
            Login();
        }
    }

    private void Login()
    {
        // Only null selects the default login. An empty string still goes to IdpLogin.
        if (Idp is not null)
        {
            Navigator.IdpLogin(Idp);
        }
        else
        {
            Navigator.Login();
        }
    }
}
