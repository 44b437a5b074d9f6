/*
 * Registers client-side authorization and the two typed HTTP clients. AddClientAuthorization
 * defines five named policies, each holding one requirement. It also registers AntiForgeryHandler,
 * which both client registrations add to their message pipelines. The TryAdd calls leave any
 * earlier registrations in place.
 */
using DorvoVan.UI.Infrastructure.Security.AuthorizationHandlers;
using DorvoVan.UI.Infrastructure.Security.Clients;
using DorvoVan.UI.Infrastructure.Security.Handlers;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.Infrastructure.Security.Requirements;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace DorvoVan.UI.Infrastructure.Security.Extensions;

public static class DependencyInjectionExtensions
{
    public static IServiceCollection AddClientAuthorization(this IServiceCollection services)
    {
        services.AddOptions();
        // Each policy name maps to exactly one requirement, so a policy passes only when that
        // requirement is met.
        services.AddAuthorizationCore(options =>
        {
            options.AddPolicy("user", policy =>
            {
                policy.AddRequirements(new ValidUserRequirement());
            });
            options.AddPolicy("individual", policy =>
            {
                policy.AddRequirements(new ValidIndividualRequirement());
            });
            options.AddPolicy("agent", policy =>
            {
                policy.AddRequirements(new ValidAgentRequirement());
            });
            options.AddPolicy("support", policy =>
            {
                policy.AddRequirements(new ValidSupportRequirement());
            });
            options.AddPolicy("admin", policy =>
            {
                policy.AddRequirements(new ValidAdminRequirement());
            });
        });

        // Transient, so each client pipeline gets its own handler instance.
        services.TryAddTransient<AntiForgeryHandler>();
        // The AuthenticationStateProvider registration is the one instance that the next line
        // shares.
        services.TryAddSingleton<AuthenticationStateProvider, HostAuthenticationStateProvider>();
        // Both interfaces resolve to the same singleton through the cast. If a different
        // AuthenticationStateProvider was registered earlier, TryAdd keeps it, and resolving
        // IHostAuthenticationStateProvider then throws InvalidCastException.
        services.TryAddSingleton<IHostAuthenticationStateProvider>(sp => (HostAuthenticationStateProvider)sp.GetRequiredService<AuthenticationStateProvider>());
        return services;
    }

    public static IServiceCollection AddBffHttpClient(this IServiceCollection services, string baseHostAddress)
    {
        var baseAddress = new Uri(baseHostAddress);
        var bffAddress = new Uri(baseAddress, "bff/");

        // AntiForgeryHandler must be registered, for example by AddClientAuthorization, before
        // this client is first resolved.
        services.AddHttpClient<BffHttpClient>(client =>
        {
            client.BaseAddress = bffAddress;
        }).AddHttpMessageHandler<AntiForgeryHandler>();

        return services;
    }

    public static IServiceCollection AddApiHttpClient(this IServiceCollection services, string baseHostAddress)
    {
        var baseAddress = new Uri(baseHostAddress);
        // Built the same way as the BFF address, giving api/ under the base.
        var apiAddress = new Uri(baseAddress, "api/");

        services.AddHttpClient<ApiHttpClient>(client =>
        {
            client.BaseAddress = apiAddress;
        })
        .AddHttpMessageHandler<AntiForgeryHandler>();

        return services;
    }
}
