using DorvoVan.Messaging.ReportService;
using DorvoVan.Messaging.ReportService.AssetHoldings;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using DorvoVan.Messaging.TransactionsService.Features.PortfolioTracking;
using DorvoVan.Messaging.TransactionsService.Features.Settings;
using DorvoVan.Stubs.Backend.Bff;
using DorvoVan.Stubs.Backend.Realtime;

namespace DorvoVan.Stubs.Backend.Api.Transactions;

/// <summary>
/// Confirms a ledger operation (deleting transactions, an import or an account) the way the
/// service does once it has finished: a LedgerUpdateSuccess event with the operation id.
/// </summary>
public static class LedgerEvents
{
    public const LedgerUpdateType Deletions = LedgerUpdateType.Deletions;
    public const LedgerUpdateType DeleteImportHistory = LedgerUpdateType.DeleteImportHistory;
    public const LedgerUpdateType DeletePlatformAccount = LedgerUpdateType.DeletePlatformAccount;

    public static void Succeeded(RealtimeEvents events, Guid? userId, Guid operationId, LedgerUpdateType type)
    {
        if (userId is not { } user)
            return;
        Later.Run(() => events.SendAsync(user, new LedgerUpdateSuccess { OperationId = operationId, LedgerUpdateType = type }));
    }

    /// <summary>Tells that the individual's transaction settings (asset maps) changed.</summary>
    public static void SettingsChanged(RealtimeEvents events, Guid? userId, Guid individualId)
    {
        if (userId is { } user)
            Later.Run(() => events.SendAsync(user, new TransactionSettingsChanged { IndividualId = individualId }));
    }

    /// <summary>
    /// Confirms a change of the individual's transactions the way the services do once they have
    /// caught up: the transactions service re-indexes search, balances and market values, then the
    /// report service the holdings, cost basis and reports, some seconds later: after the pages have
    /// reloaded their transactions on the first events (a browser takes 2-5 s over a long list), so
    /// that they ask for the values of the rows they list now.
    /// </summary>
    public static void Recomputed(IServiceProvider services, Guid individualId, int version)
    {
        if (services.GetRequiredService<AccountStore>().FindByIndividualId(individualId)?.UserId is not { } user)
            return;
        var events = services.GetRequiredService<RealtimeEvents>();
        Later.Run(async () =>
        {
            await events.SendAsync(user, new GenerateSearchTransactionsCompleted());
            await events.SendAsync(user, new GenerateAssetBalancesCompleted());
            await events.SendAsync(user, new MarketValueTimeSeriesUpdated());
        });
        Later.Run(async () =>
        {
            await events.SendAsync(user, new AssetHoldingsGenerated { SequenceId = version });
            await events.SendAsync(user, new CostBasisTimeSeriesUpdated());
            await events.SendAsync(user, new ReportSyncCompleted());
        }, delayMs: 8000);
    }
}
