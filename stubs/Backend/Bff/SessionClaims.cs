using System.Security.Claims;

namespace DorvoVan.Stubs.Backend.Bff;

/// <summary>
/// Claim names of the sign-in cookie, the same as the client's security code reads from bff/user.
/// The cookie holds who signed in and which account is operated; email, role and verification are
/// read from the AccountStore on every bff/user call, so changes show at once.
/// </summary>
public static class SessionClaims
{
    public const string SessionId = "sid";
    public const string Subject = "sub";
    public const string Email = "name";
    public const string Role = "role";
    public const string LogoutUrl = "bff:logout_url";
    public const string EmailVerified = "email_verified";
    public const string UserId = "at_user_id";
    public const string AgentId = "at_agent_id";
    public const string IndividualId = "at_individual_id";

    /// <summary>The user who signed in.</summary>
    public static Guid? GetSignedInUserId(this ClaimsPrincipal user) => user.GetGuid(Subject);

    /// <summary>The user whose account is operated (differs from the signed-in user while impersonating).</summary>
    public static Guid? GetUserId(this ClaimsPrincipal user) => user.GetGuid(UserId) ?? user.GetGuid(Subject);

    public static Guid? GetIndividualId(this ClaimsPrincipal user) => user.GetGuid(IndividualId);

    public static Guid? GetAgentId(this ClaimsPrincipal user) => user.GetGuid(AgentId);

    private static Guid? GetGuid(this ClaimsPrincipal user, string type) =>
        Guid.TryParse(user.FindFirst(type)?.Value, out var id) ? id : null;
}
