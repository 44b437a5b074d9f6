/*
 * Registers the claim resolvers and the authorization handlers as singletons; each method returns
 * the collection, so calls can be chained. AddIdentityResolvers must run before
 * HostAuthenticationStateProvider can be created, because that provider takes an
 * IUserIdentityResolver.
 */
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.AuthorizationHandlers;
using DorvoVan.UI.Infrastructure.Security.Common;
using DorvoVan.UI.Infrastructure.Security.Resolvers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace DorvoVan.UI.Infrastructure.Security;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the resolvers that read the user, account ids and roles from the claims.
    /// </summary>
    public static IServiceCollection AddIdentityResolvers(this IServiceCollection services)
    {
        // Singletons suit these resolvers, since the ones shown keep no state between calls.
        services.AddSingleton<IUserIdentityResolver, UserIdentityResolver>();
        services.AddSingleton<IAccountTypeIdentityResolver<UserType.Individual>, IndividualIdentityResolver>();
        services.AddSingleton<IAccountTypeIdentityResolver<UserType.Agent>, AgentIdentityResolver>();
        services.AddSingleton<IUserRoleIdentityResolver<UserType.Support>, SupportRoleIdentityResolver>();
        services.AddSingleton<IUserRoleIdentityResolver<UserType.Admin>, AdminRoleIdentityResolver>();
        return services;
    }

    /// <summary>
    /// Registers the handlers of the policies that AddClientAuthorization declares.
    /// </summary>
    public static IServiceCollection AddAuthorizationHandlers(this IServiceCollection services)
    {
        // All five go under IAuthorizationHandler, and the container keeps every registration, so
        // the authorization service receives them all; calling this method twice adds each handler
        // twice.
        services.AddSingleton<IAuthorizationHandler, ValidUserHandler>();
        services.AddSingleton<IAuthorizationHandler, ValidIndividualHandler>();
        services.AddSingleton<IAuthorizationHandler, ValidAgentHandler>();
        services.AddSingleton<IAuthorizationHandler, ValidSupportHandler>();
        services.AddSingleton<IAuthorizationHandler, ValidAdminHandler>();
        return services;
    }
}
