using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Web;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Infrastructure.Security.Providers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace DorvoVan.UI.Infrastructure.Security.Extensions;

public static class AuthenticationExtensions
{
    /// <summary>
    /// Forces the BFF to redirect to the configured Identity Provider for a login.
    /// </summary>
    /// <param name="navigator"></param>
    /// <param name="returnToIndex">If the currentnavigator.Uri should be used as the returnUrl or the baseUri.</param>
    public static void Login(this NavigationManager navigator, bool returnToIndex = false)
    {
        // The current page (or base URI when returnToIndex) is passed encoded as returnUrl, so its
        // own query string stays inside it.
        var url = navigator.GetLoginUrl(returnToIndex);
        // forceLoad makes the browser issue a real request so the BFF endpoint, not the Blazor
        // router, handles it.
        navigator.NavigateTo(url, forceLoad: true);
    }

    public static void IdpLogin(this NavigationManager navigator, string identityProvider, bool returnToIndex = false)
    {
        // The idp value is appended without encoding; it is expected to be a plain provider name.
        var url = $"{navigator.GetLoginUrl(returnToIndex)}&idp={identityProvider}";
        navigator.NavigateTo(url, forceLoad: true);
    }

    /// <summary>
    /// Forces the logout process which pings the Identity Provider and returns users to the Client.
    /// </summary>
    /// <param name="navigator"></param>
    /// <param name="authStateProvider"></param>
    public static async Task Logout(this NavigationManager navigator, IHostAuthenticationStateProvider authStateProvider)
    {
        // The logout URL depends on the current user's "bff:logout_url" claim, so the state is
        // read before navigating.
        var authState = await authStateProvider.GetAuthenticationStateAsync();
        var url = navigator.GetLogoutUrl(authState);
        navigator.NavigateTo(url, forceLoad: true);
    }

    public static void SelectIndividualAccount(
        this NavigationManager navigator,
        string userId,
        string individualId,
        Feature? feature)
    {
        // With no feature the individual return URL is the current page, otherwise the feature's
        // route under the base URI.
        var url = navigator.GetImpersonationUrl("individual", userId, individualId, feature);
        navigator.NavigateTo(url, forceLoad: true);
    }

    public static void SelectAgentAccount(this NavigationManager navigator, string userId, string agentId)
    {
        var url = navigator.GetImpersonationUrl("agent", userId, agentId, feature: null);
        navigator.NavigateTo(url, forceLoad: true);
    }

    public static void SelectUserAccount(this NavigationManager navigator, string userId, string userEmail)
    {
        // The support return URL carries the impersonated user's id and email so the support
        // dashboard can show them after login.
        var url = navigator.GetImpersonationUrl("support", userId, null, null,
            returnUrlQueryString: $"?userId={userId}&userEmail={userEmail}");

        // Round-tripping through Uri normalises the already absolute URL before navigation.
        navigator.NavigateTo(new Uri(url).AbsoluteUri, forceLoad: true);
    }

    /// <summary>
    /// Gets the initial impersonation url to direct the browser to.
    /// </summary>
    /// <param name="navigator"></param>
    /// <param name="role">The role we're impersonating.</param>
    /// <param name="userId">The ID of the user being impersonated.</param>
    /// <param name="roleUserId">The ID of the role ie: individualID, agentId, etc..</param>
    /// <param name="returnUrl"></param>
    public static string GetImpersonationUrl(
        this NavigationManager navigator,
        string role,
        string userId,
        string roleUserId,
         string returnUrl
        )
    {
        // returnUrl is always present; the other parameters are added only when non-null.
        var queryParams = new Dictionary<string, string>
        {
            { "returnUrl", returnUrl }
        };
       
        queryParams.TryAddIf(userId != null, "userId", userId);
        // Roles other than "agent" put the role id under "individualId", including "support".
        queryParams.TryAddIf(roleUserId != null, GetQueryParamKeyForRole(role), roleUserId);

        // Values are joined as they are, so callers must pass an already encoded returnUrl to keep
        // its "&" and "?" from splitting this query.
        var queryString = string.Join("&", queryParams.Select(kvp => kvp.Key + "=" + kvp.Value));

        var url = navigator.ToAbsoluteUri($"bff/login?{queryString}");
        return url.AbsoluteUri;
    }

    /// <summary>
    /// Gets the initial impersonation url to direct the browser to.
    /// </summary>
    /// <param name="navigator"></param>
    /// <param name="role">The role we're impersonating.</param>
    /// <param name="userId">The ID of the user being impersonated.</param>
    /// <param name="roleUserId">The ID of the role ie: individualID, agentId, etc..</param>
    /// <param name="feature">Feature whose route the user is returned to.</param>
    /// <param name="returnUrlQueryString"></param>
    /// <param name="returnUrlEncode"></param>
    public static string GetImpersonationUrl(
        this NavigationManager navigator,
        string role,
        string userId,
        string roleUserId,
        Feature? feature,
        string returnUrlQueryString = null,
        bool returnUrlEncode = true
    )
    {
        var returnUrl = navigator.GetReturnUrlForRole(role, feature, returnUrlQueryString, returnUrlEncode);
        return navigator.GetImpersonationUrl(role, userId, roleUserId, returnUrl);
    }

    public static string GetLoginUrl(this NavigationManager navigator, string returnUrl)
    {
         var url = navigator.ToAbsoluteUri($"bff/login?returnUrl={HttpUtility.UrlEncode(returnUrl)}");
        return url.AbsoluteUri;
    }

    internal static string GetLoginUrl(this NavigationManager navigator, bool returnToIndex = false)
    {
        var returnUrl = returnToIndex ? navigator.BaseUri : navigator.Uri;
        return navigator.GetLoginUrl(returnUrl);
    }

    internal static string GetLogoutUrl(this NavigationManager navigator, AuthenticationState authenticationState)
    {
        // A logout URL supplied by the BFF already has a query string, hence "&"; without it the
        // plain relative "bff/logout?" path is used.
        var idpLogoutUrl = authenticationState.User?.FindFirst("bff:logout_url");
        return idpLogoutUrl == null
            ? $"bff/logout?returnUrl={navigator.BaseUri}"
            : $"{idpLogoutUrl.Value}&returnUrl={navigator.BaseUri}";
    }

    private static string GetReturnUrlForRole(
        this NavigationManager navigator,
        string role,
        Feature? feature,
        string queryString = null,
        bool urlEncode = true
    )
    {
        var returnUrl = navigator.BaseUri;

        // Unknown roles return to the base URI.
        var route = role switch
        {
            "individual" => (feature == null) ? navigator.Uri : returnUrl + GetRouteForFeature(feature).Substring(1,GetRouteForFeature(feature).Length-1),
            "agent"      => returnUrl + "agent/dashboard",
            "support"    => returnUrl + "support/dashboard",
            _            => returnUrl
        };

        var returnUrlWithQuery = route + queryString;
        return urlEncode ? HttpUtility.UrlEncode(returnUrlWithQuery) : returnUrlWithQuery;
    }

    private static string GetQueryParamKeyForRole(string role)
    {
        return role switch
        {
            "individual" => "individualId",
            "agent"      => "agentId",
            _            => "individualId"
        };
    }

    private static string GetRouteForFeature(Feature? feature)
    {
        // Null or unlisted features fall back to the reports route, the same as ClosingPosition.
        return feature switch
        {
            Feature.ImportFiles     => "/individual/import",
            Feature.ClosingPosition => "/individual/reports",
            Feature.Transactions    => "/individual/transactions",
            Feature.Onboarding      => "/individual/onboarding",
            Feature.Portfolio       => "/individual/portfolio",
            _                       => "/individual/reports",
        };
    }
}
