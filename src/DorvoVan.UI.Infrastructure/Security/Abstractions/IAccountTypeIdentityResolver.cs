/*
 * Reads one account type's Guid ID from claims; IdentityTracker uses the Individual and Agent
 * forms.
 */
using System.Collections.Generic;
using System.Security.Claims;

namespace DorvoVan.UI.Infrastructure.Security.Abstractions
{
    public interface IAccountTypeIdentityResolver<TAccountType> where TAccountType : class
    {
        Guid GetId(IReadOnlyCollection<Claim> claims);
    }
}
