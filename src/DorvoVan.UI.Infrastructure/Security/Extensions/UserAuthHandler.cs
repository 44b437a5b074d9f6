/*
 * Acts as both a requirement and its own handler. It asks the resolver for a user id from the
 * claims and marks itself satisfied when the call returns.
 */
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using Microsoft.AspNetCore.Authorization;
using System.Linq;
using System.Threading.Tasks;

namespace DorvoVan.UI.Infrastructure.Security.Extensions;

public class UserAuthHandler : IAuthorizationHandler, IAuthorizationRequirement
{
    private IUserIdentityResolver _userIdentityResolver { get; set; }

    public UserAuthHandler(IUserIdentityResolver userIdentityResolver)
    {
        _userIdentityResolver = userIdentityResolver;
    }

    public Task HandleAsync(AuthorizationHandlerContext context)
    {
        // The id is discarded. An exception from the resolver is not caught and escapes
        // HandleAsync. Succeed(this) only counts when this instance is among the context's pending
        // requirements.
        _userIdentityResolver.GetUserId(context.User.Claims.ToList());
        context.Succeed(this);
        return Task.CompletedTask;
    }
}
