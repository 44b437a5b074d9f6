using System.Collections;

namespace DorvoVan.Stubs.Backend.Api.Historical;

/// <summary>
/// Reads the transactions the transactions stand-in keeps (Api/Transactions: TransactionStore)
/// for the price, asset and billing stand-ins. It is looked up by name, so these stand-ins also
/// run in a host without it: then no transactions are stored.
/// </summary>
public static class StoredLedger
{
    /// <summary>One record of a stored transaction: asset, time and the price it carries (null when missing).</summary>
    public sealed record Entry(long TransactionId, DateTimeOffset Timestamp, string AssetId, decimal? Price, bool Ignored);

    private static readonly Type? StoreType =
        typeof(StoredLedger).Assembly.GetType("DorvoVan.Stubs.Backend.Api.Transactions.TransactionStore");

    /// <summary>
    /// The individual's records in ledger order. <paramref name="services"/> is the application's
    /// service provider (the /api route group's), which the store is kept with.
    /// </summary>
    public static IReadOnlyList<Entry> Entries(IServiceProvider services, Guid individualId)
    {
        if (StoreType?.GetMethod("For")?.Invoke(null, [services]) is not { } store
            || StoreType.GetMethod("Entries")?.Invoke(store, [individualId]) is not IEnumerable entries)
            return [];

        return entries.Cast<dynamic>()
            .Select(e => new Entry((long)e.TransactionId, (DateTimeOffset)e.Timestamp, (string)e.AssetId, (decimal?)e.Price, (bool)e.Ignored))
            .ToList();
    }
}
