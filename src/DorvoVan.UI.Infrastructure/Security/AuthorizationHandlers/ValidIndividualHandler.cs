/*
 * Decides the individual authorization requirement by asking the individual resolver for an id
 * from the user's claims. The requirement succeeds whenever the call returns; any exception fails
 * the context.
 */
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Common;
using DorvoVan.UI.Infrastructure.Security.Requirements;
using Microsoft.AspNetCore.Authorization;

namespace DorvoVan.UI.Infrastructure.Security.AuthorizationHandlers;

public class ValidIndividualHandler : AuthorizationHandler<ValidIndividualRequirement>
{
    public ValidIndividualHandler(IAccountTypeIdentityResolver<UserType.Individual> userIdentityResolver)
    {
        _individualIdentityResolver = userIdentityResolver;
    }

    private IAccountTypeIdentityResolver<UserType.Individual> _individualIdentityResolver { get; set; }

    protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, ValidIndividualRequirement requirement)
    {
        try
        {
            // The returned id is ignored, so an empty or null id still succeeds.
            _individualIdentityResolver.GetId(context.User.Claims.ToList());
            context.Succeed(requirement);
        }
        catch (Exception e)
        {
            // Fail makes the overall authorization result fail, regardless of Succeed calls from
            // other handlers.
            context.Fail();
        }

        return Task.CompletedTask;
    }
}
