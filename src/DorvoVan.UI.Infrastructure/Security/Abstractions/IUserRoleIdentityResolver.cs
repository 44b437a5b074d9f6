/*
 * Resolves the role string from claims, specialised per account type.
 */
using System.Collections.Generic;
using System.Security.Claims;

namespace DorvoVan.UI.Infrastructure.Security.Abstractions;

public interface IUserRoleIdentityResolver<TAccountType> where TAccountType : class
{
    string GetUserRole(IReadOnlyCollection<Claim> claims);
}
