/*
 * Reads user fields from claim lists, preferring the access claims and falling back to the plain
 * ones; missing values become empty strings, except the role, which is null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Common;

namespace DorvoVan.UI.Infrastructure.Security.Resolvers;

/// <summary>
/// Reads the signed-in user from the BFF claims. The access claims ("at_" prefix) name the account
/// being operated, which differs from the subject while impersonating.
/// </summary>
public class UserIdentityResolver : IUserIdentityResolver
{
    public string GetUserId(List<Claim> claims) =>
        claims.ValueOf(Claims.Access.UserId) ?? claims.ValueOf(Claims.Subject) ?? string.Empty;

    public string GetEmail(List<Claim> claims) =>
        claims.ValueOf(Claims.Access.Email) ?? claims.ValueOf(Claims.Email) ?? string.Empty;

    public string GetOriginalEmail(List<Claim> claims) => claims.ValueOf(Claims.Email) ?? string.Empty;

    public string GetUserRole(List<Claim> claims) => claims.ValueOf(Claims.Role);

    public bool IsImpersonating(List<Claim> claims)
    {
        var operatingUserId = claims.ValueOf(Claims.Access.UserId);
        var subject = claims.ValueOf(Claims.Subject);
        // Counts as impersonating only when both ids exist and differ; if either is missing, the
        // result is false.
        return operatingUserId != null && subject != null && operatingUserId != subject;
    }

    /// <summary>
    /// Only a value that parses as true, in any letter case, gives true; a missing or malformed
    /// claim gives false.
    /// </summary>
    public bool HasVerifiedEmail(List<Claim> claims) =>
        bool.TryParse(claims.ValueOf(Claims.EmailVerified), out var verified) && verified;
}

internal static class ClaimListExtensions
{
    /// <summary>
    /// The first claim of the type wins; a null list or no match gives null.
    /// </summary>
    public static string? ValueOf(this IEnumerable<Claim>? claims, string type) =>
        claims?.FirstOrDefault(claim => claim.Type == type)?.Value;
}
