using System.Collections.Generic;
using System.Security.Claims;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Common;

namespace DorvoVan.UI.Infrastructure.Security.Resolvers;

/// <summary>
/// Reads the individual account id; throws when the claims hold none, which denies the individual policy.
/// </summary>
public class IndividualIdentityResolver : IAccountTypeIdentityResolver<UserType.Individual>
{
    public Guid GetId(IReadOnlyCollection<Claim> claims) =>
        Guid.Parse(claims.ValueOf(Claims.Access.IndividualId)
                   ?? throw new UnauthorizedAccessException("No individual account in the claims."));
}

/// <summary>
/// Reads the agent account id; throws when the claims hold none, which denies the agent policy.
/// </summary>
public class AgentIdentityResolver : IAccountTypeIdentityResolver<UserType.Agent>
{
    public Guid GetId(IReadOnlyCollection<Claim> claims) =>
        Guid.Parse(claims.ValueOf(Claims.Access.AgentId)
                   ?? throw new UnauthorizedAccessException("No agent account in the claims."));
}
