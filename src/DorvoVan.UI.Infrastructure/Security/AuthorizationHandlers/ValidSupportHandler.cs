/*
 * Decides the support authorization requirement by having the support role resolver read the
 * current user's claims. The requirement succeeds if the call returns; any exception fails the
 * context.
 */
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Common;
using DorvoVan.UI.Infrastructure.Security.Requirements;
using Microsoft.AspNetCore.Authorization;

namespace DorvoVan.UI.Infrastructure.Security.AuthorizationHandlers;

public class ValidSupportHandler : AuthorizationHandler<ValidSupportRequirement>
{
    public ValidSupportHandler(IUserRoleIdentityResolver<UserType.Support> supportIdentityResolver)
    {
        _supportIdentityResolver = supportIdentityResolver;
    }

    private IUserRoleIdentityResolver<UserType.Support> _supportIdentityResolver { get; set; }

    protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, ValidSupportRequirement requirement)
    {
        try
        {
            // The resolved role is discarded, so success depends only on the call not throwing.
            _supportIdentityResolver.GetUserRole(context.User.Claims.ToList());
            context.Succeed(requirement);
        }
        catch (Exception e)
        {
            // Fail makes the whole authorization check fail, even when other handlers have
            // succeeded.
            context.Fail();
        }

        return Task.CompletedTask;
    }
}
