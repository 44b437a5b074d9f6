/*
 * Registers one singleton for each backend API client. Each client is built by a factory that
 * resolves the shared ApiHttpClient from the container, so ApiHttpClient must be registered by the
 * time any client is first resolved.
 */
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.API.Clients.BlockchainImporterService;
using DorvoVan.UI.API.Clients.FileImporterService;
using DorvoVan.UI.API.Clients.PlatformsService;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.HistoricalService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using Microsoft.Extensions.DependencyInjection;
using DorvoVan.UI.Infrastructure.Security.Clients;

namespace DorvoVan.UI.Blazor.Client.Web.Configuration;

public static class DependencyInjectionExtensions
{
    public static IServiceCollection AddApiClients(this IServiceCollection services)
    {
        // A factory runs only on the first resolution of its client. The client is then built once
        // with whatever ApiHttpClient the container yields at that moment, and the same instance
        // is reused afterwards.
        services.AddSingleton(sp => new ApiImporterServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        services.AddSingleton(sp => new AssetServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        services.AddSingleton(sp => new BillingServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        services.AddSingleton(sp => new BlockchainImporterServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        services.AddSingleton(sp => new FileImporterServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        services.AddSingleton(sp => new PlatformsServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        services.AddSingleton(sp => new ReportServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        services.AddSingleton(sp => new HistoricalServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        services.AddSingleton(sp => new TransactionsServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        services.AddSingleton(sp => new UserServiceClient(sp.GetRequiredService<ApiHttpClient>()));
        // Returning the same collection lets registration calls be chained.
        return services;
    }
}
