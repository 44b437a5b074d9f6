using System.Collections.Concurrent;
using System.Globalization;
using System.Runtime.CompilerServices;
using DorvoVan.UI.API.Clients.TransactionsService;
using ApiDecimal = DorvoVan.UI.API.Clients.TransactionsService.Decimal;

namespace DorvoVan.Stubs.Backend.Api.Transactions;

/// <summary>
/// What the transactions service keeps for one individual: platform accounts, import tokens and
/// import history, transactions, notes and asset maps. Lock <see cref="Lock"/> while reading or
/// writing. Starts empty; every write is kept in memory.
/// </summary>
public sealed class IndividualLedger(Action<int> changed)
{
    public object Lock { get; } = new();
    public List<StoredAccount> Accounts { get; } = [];
    public List<ImportToken> ImportTokens { get; } = [];
    public List<ImportDetail> ImportDetails { get; } = [];
    public List<StoredTransaction> Transactions { get; } = [];
    public List<SharedSymbolSetting> SharedSymbols { get; } = [];
    public Dictionary<long, List<TransactionNote>> Notes { get; } = [];

    /// <summary>Raised on every change of the transactions, so readers can tell stale data.</summary>
    public int Version { get; private set; }
    public DateTimeOffset LedgerVersion { get; private set; } = DateTimeOffset.UtcNow;

    public void Touch()
    {
        Version++;
        LedgerVersion = DateTimeOffset.UtcNow;
        changed(Version);
    }

    public StoredAccount? Account(Guid id) => Accounts.FirstOrDefault(a => a.Dto.Id == id);

    public StoredTransaction? Transaction(long id) => Transactions.FirstOrDefault(t => t.Id == id);

    /// <summary>Transactions in ledger order: by time, then by id.</summary>
    public IEnumerable<StoredTransaction> Ordered => Transactions.OrderBy(t => t.Timestamp).ThenBy(t => t.Id);
}

public sealed class StoredAccount
{
    public required CryptoPlatformAccountDTO Dto { get; init; }
    public List<CredentialToken> Credentials { get; } = [];
}

/// <summary>
/// One transaction: the model as the client sent or the importer read it, and what the service
/// keeps beside it.
/// </summary>
public sealed class StoredTransaction
{
    public long Id { get; init; }
    public required Transaction Model { get; set; }
    public Guid AccountId { get; set; }
    public Guid? ImportDetailId { get; init; }
    public bool Ignored { get; set; }
    public bool Edited { get; set; }
    public bool ManuallyCreated { get; init; }
    public DateTimeOffset UpdatedAt { get; set; } = DateTimeOffset.UtcNow;

    /// <summary>The transactions this one was merged from; they come back on unmerge.</summary>
    public List<StoredTransaction> MergedFrom { get; } = [];

    public int Classification => Model.Classification?.Identifier ?? 0;

    /// <summary>The earliest record time, else the earliest price time, else the time it was stored.</summary>
    public DateTimeOffset Timestamp =>
        Model.Records?.Values.Where(r => r.Timestamp != null).Select(r => Ledger.ToTime(r.Timestamp)).DefaultIfEmpty().Min() is { } t && t != default
            ? t
            : Model.HistoricalPrices?.Values.Where(p => p.Timestamp != null).Select(p => Ledger.ToTime(p.Timestamp)).DefaultIfEmpty(UpdatedAt).Min() ?? UpdatedAt;

    /// <summary>Signed amounts per record (received positive, sent and fees negative), with the asset's price.</summary>
    public IEnumerable<LedgerEntry> Entries =>
        (Model.Records?.Values ?? []).Where(r => !string.IsNullOrEmpty(r.AssetId)).Select(r => new LedgerEntry(
            Id, AccountId, Timestamp, Classification, r.AssetId!, Ledger.ToDecimal(r.Amount), Price(r.AssetId!),
            r.Tag is Tag.PlatformFee or Tag.NetworkFee || (r.Tags?.Any(t => t is Tag.PlatformFee or Tag.NetworkFee) ?? false),
            Ignored, ForcedTaxable(Model.Metadata)));

    /// <summary>The taxability the user set on the transaction (metadata is_forced_taxable), if any.</summary>
    public static bool? ForcedTaxable(IDictionary<string, string>? metadata) =>
        metadata?.TryGetValue("is_forced_taxable", out var value) == true && bool.TryParse(value, out var taxable) ? taxable : null;

    /// <summary>The historical price the transaction carries for the asset, in the individual's currency.</summary>
    public decimal? Price(string assetId) =>
        Model.HistoricalPrices?.Values.FirstOrDefault(p => p.AssetId == assetId && p.Price != null) is { } p ? Ledger.ToDecimal(p.Price) : null;
}

/// <summary>One record of a transaction: asset, signed amount, price (null when missing), fee or not, the user's taxability override.</summary>
public sealed record LedgerEntry(
    long TransactionId,
    Guid AccountId,
    DateTimeOffset Timestamp,
    int Classification,
    string AssetId,
    decimal Amount,
    decimal? Price,
    bool IsFee,
    bool Ignored,
    bool? ForcedTaxable)
{
    public decimal? Value => Price * Math.Abs(Amount);
}

/// <summary>
/// The stand-in transactions service's data, per individual. The report stand-ins read the
/// transactions from here through <see cref="Entries"/>: get it with <see cref="For"/> from the
/// application's root services (e.g. ((IEndpointRouteBuilder)api).ServiceProvider in IApiStandIn.Map).
/// </summary>
public sealed class TransactionStore(IServiceProvider services)
{
    private static readonly ConditionalWeakTable<IServiceProvider, TransactionStore> Stores = new();
    private readonly ConcurrentDictionary<Guid, IndividualLedger> _ledgers = new();
    private long _nextTransactionId;

    public static TransactionStore For(IServiceProvider services) =>
        services.GetService<TransactionStore>() ?? Stores.GetValue(services, _ => new TransactionStore(services));

    public IndividualLedger Get(Guid individualId) => _ledgers.GetOrAdd(individualId, id => new IndividualLedger(version => LedgerEvents.Recomputed(services, id, version)));

    public long NextTransactionId() => Interlocked.Increment(ref _nextTransactionId);

    /// <summary>Every record of the individual's transactions (ignored ones flagged), in ledger order.</summary>
    public IReadOnlyList<LedgerEntry> Entries(Guid individualId)
    {
        var ledger = Get(individualId);
        lock (ledger.Lock)
            return ledger.Ordered.SelectMany(t => t.Entries).ToList();
    }
}

public static class TransactionStoreServiceCollectionExtensions
{
    /// <summary>Registers the store as a singleton; without it, <see cref="TransactionStore.For"/> keeps one per host.</summary>
    public static IServiceCollection AddTransactionStore(this IServiceCollection services) =>
        services.AddSingleton<TransactionStore>();
}

/// <summary>Conversions between the service's wire forms and plain values.</summary>
public static class Ledger
{
    public static decimal ToDecimal(ApiDecimal? value)
    {
        if (value == null)
            return 0;
        if (!string.IsNullOrEmpty(value.ValueStr)
            && decimal.TryParse(value.ValueStr, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed))
            return parsed;
        return value.Units + value.Nanos / 1_000_000_000m;
    }

    public static ApiDecimal ToApiDecimal(decimal value)
    {
        var units = decimal.Truncate(value);
        return new ApiDecimal
        {
            Units = (long)units,
            Nanos = (int)decimal.Round((value - units) * 1_000_000_000m),
            ValueStr = Format(value),
        };
    }

    public static string Format(decimal value) => (value / 1.000000000000000000000000000000000m).ToString(CultureInfo.InvariantCulture);

    public static DateTimeOffset ToTime(Timestamp? timestamp) =>
        timestamp == null ? default : DateTimeOffset.FromUnixTimeSeconds(timestamp.Seconds).AddTicks(timestamp.Nanos / 100);

    public static Timestamp ToTimestamp(DateTimeOffset time)
    {
        var seconds = time.ToUnixTimeSeconds();
        return new Timestamp { Seconds = seconds, Nanos = (int)((time - DateTimeOffset.FromUnixTimeSeconds(seconds)).Ticks * 100) };
    }
}
