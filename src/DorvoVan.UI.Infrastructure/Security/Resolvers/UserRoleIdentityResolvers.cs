using System.Collections.Generic;
using System.Security.Claims;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Common;

namespace DorvoVan.UI.Infrastructure.Security.Resolvers;

/// <summary>
/// Returns the role of a support user; admins use the support pages too. Throws for other roles.
/// </summary>
public class SupportRoleIdentityResolver : IUserRoleIdentityResolver<UserType.Support>
{
    public string GetUserRole(IReadOnlyCollection<Claim> claims)
    {
        var role = claims.ValueOf(Claims.Role);
        return role is Policies.Support or Policies.Admin
            ? role
            : throw new UnauthorizedAccessException("The user is not support staff.");
    }
}

/// <summary>
/// Returns the role of an admin user; throws for other roles.
/// </summary>
public class AdminRoleIdentityResolver : IUserRoleIdentityResolver<UserType.Admin>
{
    public string GetUserRole(IReadOnlyCollection<Claim> claims)
    {
        var role = claims.ValueOf(Claims.Role);
        return role == Policies.Admin
            ? role
            : throw new UnauthorizedAccessException("The user is not an admin.");
    }
}
