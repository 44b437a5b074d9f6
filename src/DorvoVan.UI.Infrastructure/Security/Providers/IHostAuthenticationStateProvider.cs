using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;

namespace DorvoVan.UI.Infrastructure.Security.Providers
{
    /// <summary>
    /// Implementations are expected to call ConfigureEmailResolvers before resolving individual or
    /// agent emails. FetchUserAsync reloads claims that changed outside token refresh, while
    /// GetCachedUser returns the last principal held without fetching again. Each resolver takes a
    /// Guid and may yield null when no email is found.
    /// </summary>
    public interface IHostAuthenticationStateProvider  
    {
        /// <summary>
        /// Configures the email resolvers for individuals and agents
        /// </summary>
        void ConfigureEmailResolvers(Func<Guid, Task<string?>> individualEmailResolver, Func<Guid, Task<string?>> agentEmailResolver);

        /// <summary>
        /// Gets the current user from the <see cref="AuthenticationStateProvider"/>
        /// </summary>
        /// <returns>
        /// A <see cref="Task"/> containing the current <see cref="AuthenticationState"/>
        /// </returns>
        Task<AuthenticationState> GetAuthenticationStateAsync();



        /// <summary>
        /// Pushes/Refreshes a user manually from the <see cref="AuthenticationStateProvider"/>
        /// </summary>
        /// <remarks>Useful for when claims are mutable and changed outside token refreshes and lifecycle</remarks>
        /// <returns>
        /// A <see cref="Task"/> containing the current fetched user data
        /// </returns>
        Task<ClaimsPrincipal> FetchUserAsync();



        /// <summary>
        /// Gets a User from the cache
        /// </summary>
        /// <returns>
        /// A <see cref="ClaimsPrincipal"/> containing the current cached user data
        /// </returns>
        ClaimsPrincipal GetCachedUser();
    }
}
