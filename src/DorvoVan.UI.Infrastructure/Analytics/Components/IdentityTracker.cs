/*
 * Reports login and sign-up analytics once, after the first render, when the page URL carries an
 * origin query value. A sign-up credits an affiliate through a JavaScript call, then aliases the
 * user, identifies them and tracks SignUp; a login only identifies and tracks Login.
 * Identification builds an identity from the Claims parameter by role and adds an Intercom user
 * hash fetched from the API when that request succeeds.
 */
using System.Web;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.Infrastructure.Analytics.Identities;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Clients;
using static DorvoVan.UI.Infrastructure.Security.Common.UserType;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using System.Security.Claims;

namespace DorvoVan.UI.Infrastructure.Analytics.Components;

public class IdentityTracker : ComponentBase
{
    [Inject] public required NavigationManager NavigationManager { get; set; }

    [Inject] public required IAnalytics Analytics { get; set; }

    [Inject] public required IJSRuntime JsRuntime { get; set; }

    [Inject] public required IUserIdentityResolver UserIdentityResolver { get; set; }

    [Inject] public required IAccountTypeIdentityResolver<Individual> IndividualIdentityResolver { get; set; }

    [Inject] public required IAccountTypeIdentityResolver<Agent> AgentIdentityResolver { get; set; }

    [Inject] public required ApiHttpClient ApiHttpClient { get; set; }

    [Inject] public required BillingServiceClient BillingClient { get; set; }

    [Inject] public required ILogger<IdentityTracker> Logger { get; set; }

    [Parameter] public List<Claim> Claims { get; set; }

    /// <summary>
    /// Resolved from Claims on every read, not cached.
    /// </summary>
    private string Role => UserIdentityResolver.GetUserRole(Claims);

    private IAnalyticsIdentity GetTrackingIdentity()
    {
        // Only the "individual" and "agent" roles yield an identity; any other role, null
        // included, returns null, and IdentifyUser then skips Identify.
        switch (Role)
        {
            case "individual":
                return new IndividualIdentity
                {
                    UserId = UserIdentityResolver.GetUserId(Claims),
                    Email = UserIdentityResolver.GetEmail(Claims),
                    Id = IndividualIdentityResolver.GetId(Claims).ToString()
                };
            case "agent":
                return new AgentIdentity
                {
                    UserId = UserIdentityResolver.GetUserId(Claims),
                    Email = UserIdentityResolver.GetEmail(Claims),
                    Id = AgentIdentityResolver.GetId(Claims).ToString()
                };
            default:
                return null;
        }
    }

    private async Task TrackSignUp()
    {
        var userId = UserIdentityResolver.GetUserId(Claims);
        var email = UserIdentityResolver.GetEmail(Claims);

        // Affiliate credit needs a user ID for the billing lookup; Alias below still runs when it
        // is empty.
        if (!string.IsNullOrEmpty(userId)) await TryCreditAffiliateSignup(email, userId);

        // Kept ahead of IdentifyUser, so the user ID is aliased before identity traits are sent.
        Analytics.Alias(userId);

        await IdentifyUser();

        Analytics.Track(new SignUpEvent());
    }

    private async Task TrackLogin()
    {
        await IdentifyUser();

        Analytics.Track(new LoginEvent());
    }

    private async Task IdentifyUser()
    {
        var identity = GetTrackingIdentity();
        var userId = UserIdentityResolver.GetUserId(Claims);
        Dictionary<string, IDictionary<string, object>> integrations = null;

        try
        {
            // Runs even when the role yields no identity; any failure, a non-success HTTP status
            // included, is caught below and leaves integrations null.
            var userHash = await ApiHttpClient.Client.GetStringAsync($"user-accounts-manager/users/{userId}/intercom/user-hash");

            // Intercom's identity verification hash travels in the integrations option under the
            // user_hash key.
            integrations = new Dictionary<string, IDictionary<string, object>>
            {
                { "Intercom", new Dictionary<string, object> { { "user_hash", userHash } } }
            };
        }
        catch (Exception e)
        {
            Logger.LogWarning(e, "Unable to fetch Intercom user hash");
        }

        if (identity != null)
        {
            Analytics.Identify(identity, integrations);
        }
    }

    private async Task TryCreditAffiliateSignup(string email, string userId)
    {
        try
        {
            Logger.LogInformation("Attempting to credit affiliate signup for '{Email}'", email);

            var user = await BillingClient.GetUserAsync(userId);
            // A missing billing user or customer ID becomes an exception, so it is logged by the
            // same catch.
            if (string.IsNullOrEmpty(user?.CustomerId)) throw new Exception("User has no customer ID");

            // The function must exist on window; otherwise the interop call throws and is logged
            // below.
            await JsRuntime.InvokeVoidAsync("window.creditAffiliateSignUp", email, user.CustomerId);
        }
        catch (Exception e)
        {
            // Every failure is swallowed, so sign-up tracking goes on to Alias and Identify.
            Logger.LogError(e, "Unable to credit affiliate signup");
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        if (!firstRender) return;

        // GetValues returns null when origin is absent, so origin stays null and no case matches;
        // with repeated origin values only the first counts. For example, ?origin=signup runs
        // TrackSignUp.
        var origin = HttpUtility.ParseQueryString(new Uri(NavigationManager.Uri).Query)
                .GetValues("origin")
            ?.FirstOrDefault();

        switch (origin)
        {
            case "login":
                await TrackLogin();
                break;
            case "signup":
                await TrackSignUp();
                break;
        }
    }
}
