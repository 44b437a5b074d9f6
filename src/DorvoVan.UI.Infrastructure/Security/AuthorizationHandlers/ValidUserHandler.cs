/*
 * Decides the general user requirement by resolving a user id from the current claims. It succeeds
 * only when a non-empty id comes back; a resolver exception or an empty id fails the context.
 */
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Requirements;
using Microsoft.AspNetCore.Authorization;

namespace DorvoVan.UI.Infrastructure.Security.AuthorizationHandlers;

public class ValidUserHandler : AuthorizationHandler<ValidUserRequirement>
{
    private readonly IUserIdentityResolver _userIdentityResolver;

    public ValidUserHandler(IUserIdentityResolver userIdentityResolver)
    {
        _userIdentityResolver = userIdentityResolver;
    }

    protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, ValidUserRequirement requirement)
    {
        try
        {
            var userId = _userIdentityResolver.GetUserId(context.User.Claims.ToList());
            // A null or empty id is turned into an exception so that it reaches Fail through the
            // same catch as a resolver error.
            if (string.IsNullOrEmpty(userId))
                throw new Exception();

            context.Succeed(requirement);
        }
        catch (Exception e)
        {
            // Fail overrides any success that other handlers record for this check.
            context.Fail();
        }

        return Task.CompletedTask;
    }
}
