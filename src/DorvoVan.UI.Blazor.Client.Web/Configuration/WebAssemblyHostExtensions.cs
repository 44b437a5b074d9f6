/*
 * After the host is built, gives the authentication state provider two email lookups keyed by id.
 * One fetches an individual and the other an agent through UserServiceClient, and each returns
 * that record's Email.
 */
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Providers;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace DorvoVan.UI.Blazor.Client.Web.Configuration;

public static class WebAssemblyHostExtensions
{
    public static WebAssemblyHost ConfigureAuthStateProviderHooks(this WebAssemblyHost host)
    {
        var authStateProvider = host.Services.GetRequiredService<IHostAuthenticationStateProvider>();

        authStateProvider.ConfigureEmailResolvers(async id =>
        {
            // The client is resolved from the host's services on every lookup, not captured once.
            var individual = await host.Services.GetRequiredService<UserServiceClient>().GetIndividualAsync(id);
            return individual.Email;
        }, async id =>
        {
            var agent = await host.Services.GetRequiredService<UserServiceClient>().GetAgentAsync(id);

            return agent.Email;
        });

        return host;
    }
}
