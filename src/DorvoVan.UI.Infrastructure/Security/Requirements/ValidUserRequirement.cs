/*
 * No members: a pure marker whose handlers settle whether it is met.
 */
using Microsoft.AspNetCore.Authorization;

namespace DorvoVan.UI.Infrastructure.Security.Requirements;

public class ValidUserRequirement : IAuthorizationRequirement
{
}
