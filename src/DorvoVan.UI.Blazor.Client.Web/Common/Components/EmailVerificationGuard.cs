/*
 * On initialization, asks the user service whether a user with role "individual" still needs
 * onboarding, and if so sends them to the onboarding page at step 4. Users with any other role are
 * not checked. Neither is anyone whose path matches the onboarding page exactly.
 */
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using Microsoft.AspNetCore.Components;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

public class EmailVerificationGuard : StatefulComponent
{
    [Inject]
    public required IStateLoader<UserState> UserState { get; set; }

    [Inject]
    public required IUserIdentityResolver IdentityResolver { get; set; }

    [Inject]
    public required NavigationManager NavigationManger { get; set; }

    [Inject]
    public required UserServiceClient UserServiceClient { get; set; }

    /// <summary>
    /// The match is exact apart from case. For example, "/individual/onboarding?step=4" keeps its
    /// query string, does not match, and gives false.
    /// </summary>
    private bool NavigatingOnboarding => IsUrlActive("/individual/onboarding");
    private string? UserId => IdentityResolver.GetUserId(UserState.Value.Claims);
    private string? UserRole => IdentityResolver.GetUserRole(UserState.Value.Claims);

    protected override async Task OnInitializedAsync()
    {
        // This check avoids the user service call, and so the redirect, on that exact onboarding
        // path.
        if (UserRole != "individual" || NavigatingOnboarding) { return; }

        var user = await UserServiceClient.GetUserStateAsync(UserId!);

        if (user.RequiresOnboarding) { GoToOnboarding(); }
    }

    /// <summary>
    /// ToBaseRelativePath removes the base address, leaving the path without its leading slash, so
    /// the slash is added back before comparing. Any query string or fragment stays in the compared
    /// text.
    /// </summary>
    private bool IsUrlActive(string url)
        => ("/" + NavigationManger.ToBaseRelativePath(NavigationManger.Uri)).Equals(
            url, StringComparison.OrdinalIgnoreCase);


    private void GoToOnboarding()
    {
        var url = "/individual/onboarding?step=4";
        NavigationManger.NavigateTo(url);
    }
}
