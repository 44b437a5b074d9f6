/*
 * Holds the kebab-case name strings of ten services as internal constants, so code in this
 * assembly can share one spelling of each name instead of repeating the literal.
 */
namespace DorvoVan.UI.API.Clients.Common;

/// <summary>
/// Static and internal, so it holds no state and is reachable only inside this assembly or
/// assemblies it grants internal access to.
/// </summary>
internal static class Services
{
    internal const string UserService = "user-accounts-manager";
    internal const string AssetsService = "asset-manager";
    internal const string HistoricalService = "historical-service";
    internal const string PlatformsService = "platforms-service";
    internal const string FileImportService = "transaction-importers-file";
    internal const string ApiImportService = "transaction-importers-api";
    internal const string TransactionsService = "transactions-service";
    internal const string ReportService = "report-service";
    internal const string BillingService = "billing-service";
    internal const string BlockchainImportService = "blockchain-classifier";
}
