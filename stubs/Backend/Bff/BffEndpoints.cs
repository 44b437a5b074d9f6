using System.Security.Claims;
using System.Text.Encodings.Web;
using DorvoVan.Messaging.UserAccountsManager;
using DorvoVan.Stubs.Backend.Realtime;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;

namespace DorvoVan.Stubs.Backend.Bff;

/// <summary>
/// Stands in for the sign-in server (BFF) the client talks to under bff/: a plain sign-in form
/// instead of an identity provider, a cookie session, the user's claims, account switching for
/// agents and support staff, and sign-out.
/// </summary>
public static class BffEndpoints
{
    /// <summary>The anti-forgery header the client's AntiForgeryHandler adds to every call.</summary>
    public const string AntiForgeryHeader = "X-CSRF";
    public const string AntiForgeryValue = "1";

    public static IServiceCollection AddBffStandIn(this IServiceCollection services)
    {
        services.AddSingleton<AccountStore>();
        services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme)
            .AddCookie(options =>
            {
                options.Cookie.Name = "bff-session";
                options.Cookie.SameSite = SameSiteMode.Lax;
                // Calls from the client get status codes, not redirects to a sign-in page.
                options.Events.OnRedirectToLogin = context =>
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return Task.CompletedTask;
                };
                options.Events.OnRedirectToAccessDenied = context =>
                {
                    context.Response.StatusCode = StatusCodes.Status403Forbidden;
                    return Task.CompletedTask;
                };
            });
        services.AddAuthorization();
        return services;
    }

    /// <summary>
    /// Refuses calls to bff/user and the APIs that lack the anti-forgery header, as the BFF does.
    /// </summary>
    public static IApplicationBuilder UseBffAntiForgery(this IApplicationBuilder app) =>
        app.Use(async (context, next) =>
        {
            var path = context.Request.Path;
            var needsHeader = path.StartsWithSegments("/bff/user") || path.StartsWithSegments("/api");
            if (needsHeader && context.Request.Headers[AntiForgeryHeader] != AntiForgeryValue)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }

            await next();
        });

    public static IEndpointRouteBuilder MapBffStandIn(this IEndpointRouteBuilder endpoints)
    {
        var bff = endpoints.MapGroup("/bff");
        bff.MapGet("/login", Login);
        bff.MapPost("/login", SignIn);
        bff.MapGet("/user", User);
        bff.MapGet("/logout", Logout);
        bff.MapGet("/connect-external-auth", ConnectExternalAuthentication);
        return endpoints;
    }

    /// <summary>
    /// Shows the sign-in form, or sends a live session of an unlocked user straight back, as an
    /// identity provider does; with userId (and individualId or agentId) switches the signed-in
    /// user to that account instead. With prompt=none (the client's silent login) no form is shown:
    /// a signed-in session goes straight back, else back with error=login_required, as OIDC answers.
    /// </summary>
    private static async Task<IResult> Login(HttpContext context, AccountStore store,
        string? returnUrl, string? idp, string? userId, string? individualId, string? agentId, string? prompt)
    {
        if (userId == null && prompt == "none")
        {
            var back = LocalOrRoot(context.Request, returnUrl);
            if (context.User.GetSignedInUserId() is not { } signedInId || store.Get(signedInId) == null)
                back += (back.Contains('?') ? "&" : "?") + "error=login_required";
            return Results.Redirect(back);
        }

        if (userId == null)
            return context.User.GetSignedInUserId() is { } current && store.Get(current) is { IsLocked: false }
                ? Results.Redirect(LocalOrRoot(context.Request, returnUrl))
                : LoginForm(returnUrl, idp, error: null);

        // Switching needs a signed-in user; the form brings the user back to this same request.
        var signedIn = context.User.GetSignedInUserId() is { } id ? store.Get(id) : null;
        if (signedIn == null)
            return LoginForm(context.Request.Path + context.Request.QueryString, idp, error: null);

        if (!Guid.TryParse(userId, out var targetUserId) || store.Get(targetUserId) is not { } target)
            return Results.BadRequest("Unknown user.");
        if (individualId != null && (!Guid.TryParse(individualId, out var i) || i != target.IndividualId))
            return Results.BadRequest("The individual account does not belong to the user.");
        if (agentId != null && (!Guid.TryParse(agentId, out var a) || a != target.AgentId))
            return Results.BadRequest("The agent account does not belong to the user.");

        var ownAccount = target.UserId == signedIn.UserId;
        var allowed = signedIn.Role switch
        {
            "support" or "admin" => true,
            "agent" => ownAccount || (target.IndividualId is { } clientId && store.AgentHasAccess(signedIn.AgentId!.Value, clientId)),
            _ => ownAccount,
        };
        if (!allowed)
            return Results.Text("You have no access to this account.", statusCode: StatusCodes.Status403Forbidden);

        // An agent keeps its own agent account while it operates a client's account.
        var operatedAgentId = signedIn.Role == "agent" ? signedIn.AgentId : target.AgentId;
        var sessionId = context.User.FindFirst(SessionClaims.SessionId)?.Value ?? NewSessionId();

        await SignInAsync(context, signedIn, sessionId, target.UserId, target.IndividualId, operatedAgentId);
        return Results.Redirect(LocalOrRoot(context.Request, returnUrl));
    }

    private static async Task<IResult> SignIn(HttpContext context, AccountStore store)
    {
        var form = await context.Request.ReadFormAsync();
        var email = form["email"].ToString().Trim();
        var accountType = form["accountType"].ToString();
        var returnUrl = form["returnUrl"].ToString();
        var idp = form["idp"].ToString();

        if (!email.Contains('@') || !AccountStore.Roles.Contains(accountType))
            return LoginForm(returnUrl, idp, "Enter an email address and choose an account type.");

        var (account, created) = store.GetOrCreate(email, accountType);
        if (account.Role != accountType)
            return LoginForm(returnUrl, idp, $"{email} is registered as {account.Role}.");
        if (account.IsLocked)
            return LoginForm(returnUrl, idp, $"{email} is locked until {account.LockoutEnd:yyyy-MM-dd}.");

        await SignInAsync(context, account, NewSessionId(), account.UserId, account.IndividualId, account.AgentId);

        // The client's identity tracker reads "origin" to report a login or a sign-up.
        var target = LocalOrRoot(context.Request, returnUrl);
        target += (target.Contains('?') ? "&" : "?") + "origin=" + (created ? "signup" : "login");
        return Results.Redirect(target);
    }

    /// <summary>
    /// The claims the client's security code reads, as the BFF user endpoint gives them; 401 when
    /// nobody is signed in.
    /// </summary>
    private static async Task<IResult> User(HttpContext context, AccountStore store)
    {
        var signedIn = context.User.GetSignedInUserId() is { } id ? store.Get(id) : null;
        var operated = context.User.GetUserId() is { } operatedId ? store.Get(operatedId) : null;
        if (signedIn == null || operated == null)
        {
            // The session names users this server no longer knows (it was restarted).
            if (context.User.Identity?.IsAuthenticated == true)
                await context.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
            return Results.Unauthorized();
        }

        var sessionId = context.User.FindFirst(SessionClaims.SessionId)!.Value;
        var claims = new List<(string Type, string Value)>
        {
            (SessionClaims.SessionId, sessionId),
            (SessionClaims.Subject, signedIn.UserId.ToString()),
            (SessionClaims.Email, signedIn.Email),
            (SessionClaims.Role, signedIn.Role),
            (SessionClaims.EmailVerified, operated.EmailVerified ? "true" : "false"),
            (SessionClaims.UserId, operated.UserId.ToString()),
        };
        if (context.User.GetIndividualId() is { } individualId)
            claims.Add((SessionClaims.IndividualId, individualId.ToString()));
        if (context.User.GetAgentId() is { } agentId)
            claims.Add((SessionClaims.AgentId, agentId.ToString()));
        claims.Add((SessionClaims.LogoutUrl, $"/bff/logout?sid={Uri.EscapeDataString(sessionId)}"));

        return Results.Json(claims.Select(claim => new { type = claim.Type, value = claim.Value }));
    }

    private static async Task<IResult> Logout(HttpContext context, string? returnUrl)
    {
        await context.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
        return Results.Redirect(LocalOrRoot(context.Request, returnUrl));
    }

    /// <summary>
    /// Stands in for connecting an external identity provider to the signed-in user: the provider
    /// is recorded on the user, the user's open pages hear it was linked, and the browser goes back.
    /// </summary>
    private static IResult ConnectExternalAuthentication(HttpContext context, AccountStore store, RealtimeEvents events, string? provider, string? returnUrl)
    {
        var signedIn = context.User.GetSignedInUserId() is { } id ? store.Get(id) : null;
        if (signedIn == null)
            return LoginForm(context.Request.Path + context.Request.QueryString, idp: null, error: null);
        if (string.IsNullOrWhiteSpace(provider))
            return Results.BadRequest("No provider given.");

        signedIn.ExternalProviders[provider] = DateTimeOffset.UtcNow;
        _ = events.SendAsync(signedIn.UserId, new AuthenticationMethodsUpdated { Type = AuthenticationMethodUpdateType.Linked, Provider = provider });
        return Results.Redirect(LocalOrRoot(context.Request, returnUrl));
    }

    private static Task SignInAsync(HttpContext context, Account signedIn, string sessionId,
        Guid operatedUserId, Guid? individualId, Guid? agentId)
    {
        var claims = new List<Claim>
        {
            new(SessionClaims.Subject, signedIn.UserId.ToString()),
            new(SessionClaims.SessionId, sessionId),
            new(SessionClaims.UserId, operatedUserId.ToString()),
        };
        if (individualId != null)
            claims.Add(new Claim(SessionClaims.IndividualId, individualId.Value.ToString()));
        if (agentId != null)
            claims.Add(new Claim(SessionClaims.AgentId, agentId.Value.ToString()));

        var identity = new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme,
            SessionClaims.Subject, SessionClaims.Role);
        return context.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, new ClaimsPrincipal(identity));
    }

    private static string NewSessionId() => Guid.NewGuid().ToString("N");

    /// <summary>
    /// Only addresses of this host are followed, as the BFF allows local return URLs only.
    /// </summary>
    private static string LocalOrRoot(HttpRequest request, string? url)
    {
        if (string.IsNullOrEmpty(url))
            return "/";
        if (url.StartsWith('/') && !url.StartsWith("//") && !url.StartsWith("/\\"))
            return url;
        if (Uri.TryCreate(url, UriKind.Absolute, out var uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
            && string.Equals(uri.Authority, request.Host.Value, StringComparison.OrdinalIgnoreCase))
            return url;
        return "/";
    }

    private static IResult LoginForm(string? returnUrl, string? idp, string? error)
    {
        var encode = HtmlEncoder.Default;
        var options = string.Concat(AccountStore.Roles.Select(role =>
            $"<label><input type=\"radio\" name=\"accountType\" value=\"{role}\"{(role == "individual" ? " checked" : "")}> {role}</label> "));
        var html = $"""
            <!DOCTYPE html>
            <html>
            <head><meta charset="utf-8"><title>Sign in</title></head>
            <body>
            <h1>Sign in</h1>
            <p>Stand-in sign-in server{(string.IsNullOrEmpty(idp) ? "" : " (provider: " + encode.Encode(idp) + ")")}.</p>
            {(error == null ? "" : "<p style=\"color:#b00\">" + encode.Encode(error) + "</p>")}
            <form method="post" action="/bff/login">
              <input type="hidden" name="returnUrl" value="{encode.Encode(returnUrl ?? "/")}">
              <input type="hidden" name="idp" value="{encode.Encode(idp ?? "")}">
              <p><label>Email <input type="email" name="email" required autofocus></label></p>
              <p>Account type: {options}</p>
              <p><button type="submit">Sign in</button></p>
            </form>
            </body>
            </html>
            """;
        return Results.Content(html, "text/html");
    }
}
