using DorvoVan.UI.API.Clients.Abstractions.TransactionsService;
using DorvoVan.UI.API.Clients.TransactionsService;

namespace DorvoVan.Stubs.Backend.Api.Transactions;

using TransactionModel = DorvoVan.UI.API.Clients.TransactionsService.TransactionModel;

/// <summary>
/// Reads over one individual's stored transactions: the search filters the client sends, and the
/// figures the service derives from the ledger (running balances, warnings). Call under the
/// ledger's lock.
/// </summary>
public static class LedgerQueries
{
    /// <summary>Classification 0 is "Unknown": an unclassified (unmapped) transaction.</summary>
    public const int Unclassified = 0;

    public static List<StoredTransaction> Search(IndividualLedger ledger, ITransactionFiltersQuery? query, ICollection<long>? exclude = null)
    {
        var negative = query?.WarningTypes is { Count: > 0 } ? NegativeBalanceTransactions(ledger) : null;
        var found = ledger.Transactions.Where(t => Matches(ledger, t, query, negative) && !(exclude?.Contains(t.Id) ?? false));
        var ascending = query?.SortOrder is null or SortOrder.Default;
        return (ascending
                ? found.OrderBy(t => t.Timestamp).ThenBy(t => t.Id)
                : found.OrderByDescending(t => t.Timestamp).ThenByDescending(t => t.Id))
            .ToList();
    }

    private static bool Matches(IndividualLedger ledger, StoredTransaction t, ITransactionFiltersQuery? q, HashSet<long>? negative)
    {
        if (q == null)
            return true;
        var time = t.Timestamp.ToUnixTimeMilliseconds();
        var entries = t.Entries.ToList();
        return (q.StartingAtMs is not { } start || time >= start)
               && (q.EndingAtMs is not { } end || time <= end)
               && (q.ManuallyCreated is not { } manual || t.ManuallyCreated == manual)
               && (q.Ignored is not { } ignored || t.Ignored == ignored)
               && (q.Edited is not { } edited || t.Edited == edited)
               && (q.HasNotes is not { } hasNotes || (ledger.Notes.GetValueOrDefault(t.Id)?.Count > 0) == hasNotes)
               && (q.AssetIds is not { Count: > 0 } assets || entries.Any(e => assets.Contains(e.AssetId)))
               && (q.InflowAssetIds is not { Count: > 0 } inflows || entries.Any(e => e.Amount > 0 && inflows.Contains(e.AssetId)))
               && (q.OutflowAssetIds is not { Count: > 0 } outflows || entries.Any(e => e.Amount < 0 && outflows.Contains(e.AssetId)))
               && (q.PlatformAccountIds is not { Count: > 0 } accounts || accounts.Contains(t.AccountId))
               && (q.PlatformIds is not { Count: > 0 } platforms || (ledger.Account(t.AccountId) is { } account && platforms.Contains(account.Dto.PlatformId)))
               && (q.Classifications is not { Count: > 0 } classifications || classifications.Contains(t.Classification))
               && (q.TransactionsIds is not { Count: > 0 } ids || ids.Contains(t.Id))
               && (q.Addresses is not { Count: > 0 } addresses || (t.Model.Records?.Values ?? []).Any(r => r.OtherAddress != null && addresses.Contains(r.OtherAddress)))
               && (q.TransactionExternalIdentifiers is not { Count: > 0 } external || ExternalIds(t).Any(id => external.Contains(id, StringComparer.OrdinalIgnoreCase)))
               && (negative == null || negative.Contains(t.Id));
    }

    /// <summary>The hashes and ids a transaction and its records are known by outside.</summary>
    private static IEnumerable<string> ExternalIds(StoredTransaction t) =>
        new[] { t.Model.BlockchainTransactionId, t.Model.PlatformTransactionId, t.Model.ReferenceId }
            .Concat((t.Model.Records?.Values ?? []).SelectMany(r => new[] { r.BlockchainRecordId, r.PlatformRecordId }))
            .Where(id => !string.IsNullOrEmpty(id))!;

    /// <summary>
    /// The running balance of every asset after each transaction, over the transactions that are
    /// not ignored (of one account when given), in ledger order.
    /// </summary>
    public static Dictionary<long, Dictionary<string, decimal>> RunningBalances(IndividualLedger ledger, Guid? accountId = null) =>
        Running(ledger, accountId, (balance, e) => balance + e.Amount);

    /// <summary>
    /// The cost-basis pool of every asset after each transaction: what was acquired with a known
    /// price (an inflow without a price brings no basis), less what went out, never below zero.
    /// </summary>
    public static Dictionary<long, Dictionary<string, decimal>> PoolBalances(IndividualLedger ledger) =>
        Running(ledger, null, (balance, e) => e.Amount > 0 && e.Price == null ? balance : Math.Max(0, balance + e.Amount));

    private static Dictionary<long, Dictionary<string, decimal>> Running(IndividualLedger ledger, Guid? accountId, Func<decimal, LedgerEntry, decimal> add)
    {
        var balances = new Dictionary<string, decimal>();
        var after = new Dictionary<long, Dictionary<string, decimal>>();
        foreach (var t in ledger.Ordered.Where(t => !t.Ignored && (accountId == null || t.AccountId == accountId)))
        {
            foreach (var e in t.Entries)
                balances[e.AssetId] = add(balances.GetValueOrDefault(e.AssetId), e);
            after[t.Id] = new Dictionary<string, decimal>(balances);
        }
        return after;
    }

    /// <summary>The transactions after which an asset (not fiat) they move has a balance below zero.</summary>
    public static HashSet<long> NegativeBalanceTransactions(IndividualLedger ledger, string? assetId = null, Guid? accountId = null)
    {
        var balances = RunningBalances(ledger, accountId);
        return ledger.Ordered
            .Where(t => balances.ContainsKey(t.Id)
                        && t.Entries.Any(e => e.Amount < 0 && (assetId == null || e.AssetId == assetId) && !Reports.ReportCalculator.IsFiat(e.AssetId) && balances[t.Id][e.AssetId] < 0))
            .Select(t => t.Id)
            .ToHashSet();
    }

    /// <summary>
    /// Disposals without cost basis: an outflow of an asset that takes its balance below zero
    /// (more went out than ever came in), with the amount that had no acquisition behind it. Fiat
    /// is money, not a holding with a basis.
    /// </summary>
    public static List<(StoredTransaction Transaction, string AssetId, decimal Missing)> MissingBasis(IndividualLedger ledger)
    {
        var balances = new Dictionary<string, decimal>();
        var missing = new List<(StoredTransaction, string, decimal)>();
        foreach (var t in ledger.Ordered.Where(t => !t.Ignored))
        {
            foreach (var e in t.Entries.Where(e => !Reports.ReportCalculator.IsFiat(e.AssetId)))
            {
                var before = balances.GetValueOrDefault(e.AssetId);
                var after = before + e.Amount;
                balances[e.AssetId] = after;
                if (e.Amount < 0 && after < 0)
                    missing.Add((t, e.AssetId, Math.Min(-after, -e.Amount)));
            }
        }
        return missing;
    }

    /// <summary>
    /// The assets a transaction moves (fees included) that carry no historical price. Fiat is worth
    /// its amount, and in a trade with fiat it prices the assets traded (not a fee in another asset).
    /// </summary>
    public static List<string> AssetsMissingPrice(StoredTransaction t)
    {
        var fiatTrade = t.Entries.Any(e => !e.IsFee && Reports.ReportCalculator.IsFiat(e.AssetId));
        return t.Entries.Where(e => e.Price == null && !Reports.ReportCalculator.IsFiat(e.AssetId) && (e.IsFee || !fiatTrade))
            .Select(e => e.AssetId).Distinct().ToList();
    }

    /// <summary>Trade, deposit or withdrawal by the shape of the non-fee records.</summary>
    public static (bool Trade, bool Deposit, bool Withdrawal) Kind(StoredTransaction t)
    {
        var moves = t.Entries.Where(e => !e.IsFee).ToList();
        var inflow = moves.Any(e => e.Amount > 0);
        var outflow = moves.Any(e => e.Amount < 0);
        return (inflow && outflow, inflow && !outflow, outflow && !inflow);
    }

    /// <summary>The result row the search returns for a stored transaction.</summary>
    public static TxResult ToResult(IndividualLedger ledger, StoredTransaction t, MetadataOptions? options,
        Dictionary<long, Dictionary<string, decimal>>? balances = null, Dictionary<long, Dictionary<string, decimal>>? pools = null)
    {
        var entries = t.Entries.ToList();
        var includeBalances = options?.IncludeAssetBalances == true;
        var includeFlows = options?.IncludeInflowOutflowAssets == true;
        return new TxResult
        {
            Transaction = t.Model,
            UpdatedAt = t.UpdatedAt,
            StashedTransactions = t.MergedFrom.Select(m => new UI.API.Clients.TransactionsService.StashedTransaction
            {
                Id = m.Id,
                IndividualId = Guid.Empty,
                ImportDetailId = m.ImportDetailId ?? Guid.Empty,
                MergedTransactionId = t.Id,
                Model = m.Model,
                Created = m.UpdatedAt,
                Updated = t.UpdatedAt,
            }).ToList(),
            Metadata = new TxMetadata
            {
                Edited = t.Edited,
                Ignored = t.Ignored,
                ManuallyCreated = t.ManuallyCreated,
                Frozen = false,
                NoteCount = ledger.Notes.GetValueOrDefault(t.Id)?.Count ?? 0,
                AssetBalances = includeBalances ? BalanceEntries(t, balances ?? RunningBalances(ledger)) : null,
                AssetPoolBalances = includeBalances ? BalanceEntries(t, pools ?? PoolBalances(ledger)) : null,
                InflowAssetIds = includeFlows ? entries.Where(e => e.Amount > 0).Select(e => e.AssetId).Distinct().ToList() : null,
                OutflowAssetIds = includeFlows ? entries.Where(e => e.Amount < 0).Select(e => e.AssetId).Distinct().ToList() : null,
                PlatformAccountIds = t.MergedFrom.Select(m => m.AccountId).Append(t.AccountId).Distinct().Select(id => id.ToString()).ToList(),
            },
        };
    }

    /// <summary>The balance, after the transaction, of each asset it moves.</summary>
    public static List<BalanceEntry> BalanceEntries(StoredTransaction t, Dictionary<long, Dictionary<string, decimal>> balances) =>
        t.Entries.Select(e => e.AssetId).Distinct()
            .Select(asset => new BalanceEntry
            {
                AssetId = asset,
                EndingBalance = Ledger.Format(balances.GetValueOrDefault(t.Id)?.GetValueOrDefault(asset) ?? 0),
            })
            .ToList();

    /// <summary>Fills what the client reads without checking, so every stored model is complete.</summary>
    public static Transaction Complete(Transaction model, DateTimeOffset fallbackTime)
    {
        model.Classification ??= new ClassificationReference { Identifier = Unclassified };
        model.Records ??= new Dictionary<string, Record>();
        model.HistoricalPrices ??= new Dictionary<string, PriceItem>();
        model.Metadata ??= new Dictionary<string, string>();
        foreach (var record in model.Records.Values)
        {
            record.Amount ??= Ledger.ToApiDecimal(0);
            record.Timestamp ??= Ledger.ToTimestamp(fallbackTime);
            record.Tags ??= [record.Tag];
            record.Metadata ??= new Dictionary<string, string>();
        }
        foreach (var price in model.HistoricalPrices.Values)
            price.Price ??= Ledger.ToApiDecimal(0);
        return model;
    }

    public static Transaction FromModel(long id, TransactionModel model, Transaction? previous = null) =>
        Complete(new Transaction
        {
            Id = id,
            BlockchainTransactionId = previous?.BlockchainTransactionId,
            PlatformTransactionId = previous?.PlatformTransactionId,
            ReferenceId = previous?.ReferenceId,
            Protocol = previous?.Protocol,
            Classification = model.Classification,
            Records = model.Records,
            HistoricalPrices = model.HistoricalPrices,
            Description = model.Description,
            Metadata = model.Metadata ?? previous?.Metadata,
        }, DateTimeOffset.UtcNow);
}
