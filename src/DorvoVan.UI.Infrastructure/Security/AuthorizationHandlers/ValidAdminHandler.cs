/*
 * Decides the admin authorization requirement by having the admin role resolver read the current
 * user's claims. If the call returns, the requirement succeeds; any exception it throws fails the
 * context. The returned role is never inspected.
 */
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Common;
using DorvoVan.UI.Infrastructure.Security.Requirements;
using Microsoft.AspNetCore.Authorization;

namespace DorvoVan.UI.Infrastructure.Security.AuthorizationHandlers;

public class ValidAdminHandler : AuthorizationHandler<ValidAdminRequirement>
{
    public ValidAdminHandler(
        IUserRoleIdentityResolver<UserType.Admin> adminIdentityResolver)
    {
        _adminIdentityResolver = adminIdentityResolver;
    }

    private IUserRoleIdentityResolver<UserType.Admin> _adminIdentityResolver { get; }

    protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, ValidAdminRequirement requirement)
    {
        try
        {
            // The claims are copied into a list first, and the return value is discarded.
            _adminIdentityResolver.GetUserRole(context.User.Claims.ToList());
            context.Succeed(requirement);
        }
        catch (Exception e)
        {
            // Fail marks the whole authorization check as failed, even when other handlers
            // succeed.
            context.Fail();
        }

        return Task.CompletedTask;
    }
}
