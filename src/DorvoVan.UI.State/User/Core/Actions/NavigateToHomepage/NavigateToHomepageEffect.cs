/*
 * Effect that sends the signed-in user to a role-specific start page. It awaits an authentication
 * refresh, reads user id and role from the stored claims, fetches server-side user state only for
 * the individual and agent roles, and resolves a partner provider from the current URL's referrer
 * query value. Individuals land on onboarding, import or reports with the partner's redirect query
 * appended; support and admin share one dashboard, agent has its own, and any other role goes to
 * login.
 */
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Web;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using Fluxor;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.User.Core.Actions.NavigateToHomepage;

public class NavigateToHomepageEffect(
    IHostAuthenticationStateProvider authenticationStateProvider,
    NavigationManager navigator,
    IUserIdentityResolver userIdentityResolver,
    IState<UserState> userState,
    ILogger<NavigateToHomepageEffect> logger,
    IPartnerStrategy partnerStrategy,
    UserServiceClient userClient,
    IApiRequestErrorHandler? apiRequestErrorHandler
) : IApiEffect<NavigateToHomepageAction>
{
    public IApiRequestErrorHandler? ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(NavigateToHomepageAction action, IDispatcher dispatcher)
    {
        //In Blazor, we cannot rely on UI state to be up to date. This is especially true in the login process,
        //so we ensure the state is refreshed with each route change.
        _ = await authenticationStateProvider.GetAuthenticationStateAsync();
        // Claims are read only after the refresh above has been awaited.
        var userId = userIdentityResolver.GetUserId(userState.Value.Claims);
        var userRole = userIdentityResolver.GetUserRole(userState.Value.Claims);

        // Stays null for support, admin and unknown roles, so the individual branch below must
        // null-check it.
        DorvoVan.UI.API.Clients.UserService.UserState? userClientState = null;

        //Only user accounts will be returned.
        if (userRole is "individual" or "agent") userClientState = await userClient.GetUserStateAsync(userId);

        // Example: a current URI ending in ?referrer=abc gives GetValues("referrer") = ["abc"];
        // with no referrer key GetValues returns null and Resolve receives null.
        var queryString = HttpUtility.ParseQueryString(new Uri(navigator.Uri).Query);
        var referrerQueryStrings = queryString.GetValues("referrer");
        var partnerProvider = partnerStrategy.Resolve(referrerQueryStrings?.FirstOrDefault());
        var redirectQueryString = partnerProvider.BuildRedirectQueryString(queryString);

        // Every NavigateTo call passes forceLoad false and replace false, so routing stays
        // client-side and pushes a new history entry.
        switch (userRole)
        {
            case "individual":
                // Onboarding takes priority over the partner check; all three paths append the
                // same redirect query string.
                if (userClientState != null && userClientState.RequiresOnboarding)
                    navigator.NavigateTo($"/individual/onboarding{redirectQueryString}", false, false);
                else if (partnerProvider.Partner() == "voyager")
                    navigator.NavigateTo($"/individual/import{redirectQueryString}", false, false);
                else
                    navigator.NavigateTo($"/individual/reports{redirectQueryString}", false, false);
                break;
            case "support":
                navigator.NavigateTo("/support/dashboard", false, false);
                break;
            case "agent":
                navigator.NavigateTo("/agent/dashboard", false, false);
                break;
            case "admin":
                navigator.NavigateTo("/support/dashboard", false, false);
                break;
            // Covers a null role and any role string not listed above.
            default:
                logger.LogInformation("Unable to determine user role. Navigating to login...");
                navigator.Login(true);
                break;
        }
    }
}
