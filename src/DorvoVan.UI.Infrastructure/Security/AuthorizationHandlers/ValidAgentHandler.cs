/*
 * Decides the agent authorization requirement by asking the agent resolver for an id from the
 * current user's claims. A returned id, whatever its value, means success; any thrown exception
 * fails the context.
 */
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Common;
using DorvoVan.UI.Infrastructure.Security.Requirements;
using Microsoft.AspNetCore.Authorization;

namespace DorvoVan.UI.Infrastructure.Security.AuthorizationHandlers;

public class ValidAgentHandler : AuthorizationHandler<ValidAgentRequirement>
{
    public ValidAgentHandler(IAccountTypeIdentityResolver<UserType.Agent> agentIdentityResolver)
    {
        _agentIdentityResolver = agentIdentityResolver;
    }

    private IAccountTypeIdentityResolver<UserType.Agent> _agentIdentityResolver { get; }

    protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, ValidAgentRequirement requirement)
    {
        try
        {
            // The id is discarded, so success depends only on the call not throwing.
            _agentIdentityResolver.GetId(context.User.Claims.ToList());
            context.Succeed(requirement);
        }
        catch (Exception e)
        {
            // Fail overrides any success recorded by other handlers for this check.
            context.Fail();
        }

        return Task.CompletedTask;
    }
}
