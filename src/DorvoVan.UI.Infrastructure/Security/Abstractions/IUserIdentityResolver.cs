/*
 * Extracts user details from claims; IdentityTracker relies on the role string being "individual"
 * or "agent" to build an identity.
 */
using System.Collections.Generic;
using System.Security.Claims;

namespace DorvoVan.UI.Infrastructure.Security.Abstractions
{
    public interface IUserIdentityResolver
    {
        string GetUserId(List<Claim> claims);

        string GetEmail(List<Claim> claims);

        string GetOriginalEmail(List<Claim> claims);

        string GetUserRole(List<Claim> claims);

        bool IsImpersonating(List<Claim> claims);

        bool HasVerifiedEmail(List<Claim> claims);
    }
}
