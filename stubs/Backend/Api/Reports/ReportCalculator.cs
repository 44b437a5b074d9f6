using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.ReportService;

namespace DorvoVan.Stubs.Backend.Api.Reports;

/// <summary>The tax rules of one report year: the lot order and which kinds of income are taxable.</summary>
public sealed record YearRules(CalculationMethod Method, bool GiftsTaxable, bool AirdropsTaxable, bool ForksTaxable,
    bool MiningTaxable, bool BridgeTaxable);

/// <summary>Part of a holding bought or received at one time, with what it cost (null: no basis known).</summary>
public sealed class Lot(long transactionId, DateTimeOffset acquired, decimal amount, decimal? basis)
{
    public long TransactionId { get; } = transactionId;
    public DateTimeOffset Acquired { get; } = acquired;
    public decimal Amount { get; set; } = amount;
    public decimal? Basis { get; set; } = basis;
    public decimal? UnitBasis => Amount == 0 ? 0 : Basis / Amount;
}

/// <summary>One taxable disposal of an asset from one lot (or from none: missing basis): proceeds less the lot's recorded cost basis.</summary>
public sealed record Disposal(long Id, long TransactionId, string AssetId, decimal Amount, DateTimeOffset? Acquired,
    DateTimeOffset Sold, decimal CostBasis, decimal Proceeds, decimal MissingBasisAmount, bool ProceedsKnown)
{
    public decimal Gain => Proceeds - CostBasis;
    public bool MissingBasis => MissingBasisAmount > 0;
    public Term Term => Acquired is { } acquired && acquired.AddYears(1) < Sold ? Term.Long : Term.Short;
}

/// <summary>One asset received as income (or gift) at its market value.</summary>
public sealed record Receipt(long TransactionId, int Classification, string AssetId, decimal Amount, DateTimeOffset Time,
    decimal? Price, bool Taxable)
{
    public decimal Value => (Price ?? 0) * Amount;
}

/// <summary>One asset that left without a sale (gift, payment, loss, fee…), with the basis it took.</summary>
public sealed record Outflow(long TransactionId, int Classification, string AssetId, decimal Amount, DateTimeOffset Time,
    decimal? Price, decimal CostBasis)
{
    public decimal Value => (Price ?? 0) * Amount;
}

/// <summary>
/// Computes what the report service derives from an individual's transactions, in the simplest
/// honest way: one pool of lots per asset (fiat currencies hold no lots), acquisitions add a lot at
/// their recorded value, outflows take lots in the year's order (FIFO, LIFO, HIFO, or the average
/// cost for ACB and the shared pool), and a disposal's gain is its proceeds (recorded price times
/// amount, else the value received in the same transaction) less the basis of the lots taken.
/// A taxability the user set on a transaction decides whether it is a disposal or taxable income.
/// </summary>
public sealed class ReportCalculator
{
    /// <summary>Moves between the individual's own accounts, and records that are no economic event.</summary>
    private static readonly HashSet<int> NotDisposals =
    [
        Classifications.Unknown.Value, Classifications.Deposit.Value, Classifications.Withdrawal.Value,
        Classifications.Transfer.Value, Classifications.Failure.Value, Classifications.ManualPosition.Value,
        Classifications.ReconciliationEvent.Value,
    ];

    private static readonly HashSet<int> FeeClassifications =
    [
        Classifications.Fee.Value, Classifications.NetworkFee.Value, Classifications.MiscellaneousFee.Value,
        Classifications.MarginInterestFee.Value,
    ];

    private readonly Dictionary<string, List<Lot>> _lots = new(StringComparer.OrdinalIgnoreCase);

    public List<LedgerEntry> Entries { get; }
    public List<Disposal> Disposals { get; } = [];
    public List<Receipt> Receipts { get; } = [];
    public List<Outflow> Outflows { get; } = [];

    /// <summary>The open lots per asset at the end of each year that has transactions (and the year after the last).</summary>
    public Dictionary<int, List<(string AssetId, Lot Lot)>> ClosingPositions { get; } = [];

    /// <summary>Total cost basis of the open lots after each transaction, by time.</summary>
    public List<(DateTimeOffset Time, decimal CostBasis)> CostBasisSeries { get; } = [];

    public ReportCalculator(IEnumerable<LedgerEntry> entries, Func<int, YearRules> rulesOfYear)
    {
        Entries = entries.Where(e => !e.Ignored).ToList();
        var transactions = Entries.GroupBy(e => e.TransactionId).ToList();
        int? year = null;
        foreach (var transaction in transactions)
        {
            var time = transaction.First().Timestamp;
            if (year != null && time.Year != year)
                CloseYears(year.Value, time.Year);
            year = time.Year;
            Apply(transaction.ToList(), rulesOfYear(time.Year));
            CostBasisSeries.Add((time, _lots.Values.SelectMany(l => l).Sum(l => l.Basis ?? 0)));
        }
        if (year != null)
            CloseYears(year.Value, year.Value + 1);
    }

    /// <summary>Fiat currencies (the client's list of currencies) are money, not holdings with a basis.</summary>
    public static bool IsFiat(string assetId) => Assets.AssetServiceStandIn.TryParseFiat(assetId, out _);

    public static bool IsIncome(int classification) => Classifications.KnownIncomingTransactions.ContainsKey(classification);

    public static bool IsDisposal(int classification, YearRules rules) =>
        !NotDisposals.Contains(classification)
        && !Classifications.KnownIncomingTransactions.ContainsKey(classification)
        && classification != Classifications.OutgoingGift.Value
        && (classification != Classifications.Bridge.Value || rules.BridgeTaxable);

    public static bool IsTaxableIncome(int classification, YearRules rules) =>
        IsIncome(classification) && classification switch
        {
            _ when classification == Classifications.IncomingGift.Value => rules.GiftsTaxable,
            _ when classification == Classifications.AirdropIncome.Value => rules.AirdropsTaxable,
            _ when classification == Classifications.HardForkIncome.Value => rules.ForksTaxable,
            _ when classification == Classifications.MiningIncome.Value => rules.MiningTaxable,
            _ => true,
        };

    /// <summary>A transaction is taxable when it disposes of an asset or brings taxable income.</summary>
    public static bool IsTaxable(int classification, bool hasOutflow, YearRules rules) =>
        (hasOutflow && IsDisposal(classification, rules)) || IsTaxableIncome(classification, rules);

    private void Apply(List<LedgerEntry> entries, YearRules rules)
    {
        var classification = entries[0].Classification;
        var time = entries[0].Timestamp;
        var forced = entries[0].ForcedTaxable;
        // The value received, for proceeds without a price of their own: priced records at their
        // value, fiat at its amount.
        var received = entries.Where(e => e.Amount > 0 && !e.IsFee)
            .Select(e => e.Value ?? (IsFiat(e.AssetId) ? e.Amount : (decimal?)null)).ToList();
        var receivedValue = received.All(v => v != null) && received.Count > 0 ? received.Sum() : null;
        var disposed = entries.Where(e => e.Amount < 0 && !e.IsFee && !IsFiat(e.AssetId)).ToList();

        foreach (var e in entries.Where(e => !IsFiat(e.AssetId)))
        {
            if (e.Amount > 0 && !e.IsFee)
            {
                // Bought with fiat or other assets and no price of its own: it cost what was given.
                var basis = e.Value ?? (entries.Count(x => x.Amount > 0 && !x.IsFee) == 1 ? GivenValue(entries) : null);
                LotsOf(e.AssetId).Add(new Lot(e.TransactionId, time, e.Amount, basis));
                if (IsIncome(classification))
                    Receipts.Add(new Receipt(e.TransactionId, classification, e.AssetId, e.Amount, time, e.Price,
                        forced ?? IsTaxableIncome(classification, rules)));
                continue;
            }
            if (e.Amount >= 0)
                continue;

            var amount = -e.Amount;
            var parts = Take(e.AssetId, amount, rules.Method);
            if (e.IsFee)
                continue;
            if (forced ?? IsDisposal(classification, rules))
            {
                // Each lot taken is a disposal of its own (its date decides its term), with its share of the proceeds.
                decimal? proceeds = e.Value ?? (disposed.Count == 1 ? receivedValue : null);
                foreach (var part in parts)
                    Disposals.Add(new Disposal(Disposals.Count + 1, e.TransactionId, e.AssetId, part.Amount, part.Acquired, time,
                        part.CostBasis, (proceeds ?? 0) * part.Amount / amount, part.Acquired == null ? part.Amount : 0, proceeds != null));
            }
            if (Classifications.KnownOutgoingTransactions.ContainsKey(classification) || FeeClassifications.Contains(classification))
                Outflows.Add(new Outflow(e.TransactionId, classification, e.AssetId, amount, time, e.Price, parts.Sum(p => p.CostBasis)));
        }
    }

    /// <summary>The value given in a transaction (fiat at its amount), when every outgoing record has one.</summary>
    private static decimal? GivenValue(List<LedgerEntry> entries)
    {
        var given = entries.Where(e => e.Amount < 0 && !e.IsFee)
            .Select(e => IsFiat(e.AssetId) ? -e.Amount : e.Value).ToList();
        return given.Count > 0 && given.All(v => v != null) ? given.Sum() : null;
    }

    private List<Lot> LotsOf(string assetId) =>
        _lots.TryGetValue(assetId, out var lots) ? lots : _lots[assetId] = [];

    /// <summary>Takes an amount out of the asset's lots, part by lot; what no lot covers is a last part with no basis (missing, no date).</summary>
    private List<(decimal Amount, DateTimeOffset? Acquired, decimal CostBasis)> Take(string assetId, decimal amount, CalculationMethod method)
    {
        var lots = LotsOf(assetId);
        if (method is CalculationMethod.ACB or CalculationMethod.SharedPool && lots.Count > 1)
        {
            // Average cost: the pool becomes one lot at its total amount and basis.
            var total = lots.Sum(l => l.Amount);
            var pooled = new Lot(lots[0].TransactionId, lots.Min(l => l.Acquired), total,
                lots.All(l => l.Basis != null) ? lots.Sum(l => l.Basis) : lots.Sum(l => l.Basis ?? 0));
            lots.Clear();
            lots.Add(pooled);
        }
        var order = method switch
        {
            CalculationMethod.LIFO => lots.OrderByDescending(l => l.Acquired).ToList(),
            CalculationMethod.HIFO => lots.OrderByDescending(l => l.UnitBasis ?? 0).ToList(),
            _ => lots.OrderBy(l => l.Acquired).ToList(),
        };
        var parts = new List<(decimal Amount, DateTimeOffset? Acquired, decimal CostBasis)>();
        var left = amount;
        foreach (var lot in order)
        {
            if (left <= 0)
                break;
            var used = Math.Min(left, lot.Amount);
            var usedBasis = (lot.UnitBasis ?? 0) * used;
            parts.Add((used, lot.Acquired, usedBasis));
            lot.Basis = lot.Basis - usedBasis;
            lot.Amount -= used;
            left -= used;
        }
        lots.RemoveAll(l => l.Amount <= 0);
        if (left > 0)
            parts.Add((left, null, 0));
        return parts;
    }

    private void CloseYears(int fromYear, int toYear)
    {
        for (var y = fromYear; y < toYear; y++)
            ClosingPositions[y] = _lots.SelectMany(kv => kv.Value.Select(l => (kv.Key, new Lot(l.TransactionId, l.Acquired, l.Amount, l.Basis)))).ToList();
    }

    /// <summary>The open lots at the end of a year (those of the latest earlier year when it had no transactions).</summary>
    public List<(string AssetId, Lot Lot)> OpenLotsAt(int year) =>
        ClosingPositions.Where(kv => kv.Key <= year).OrderByDescending(kv => kv.Key).Select(kv => kv.Value).FirstOrDefault() ?? [];

    /// <summary>The open lots now.</summary>
    public IEnumerable<(string AssetId, Lot Lot)> OpenLots => _lots.SelectMany(kv => kv.Value.Select(l => (kv.Key, l)));

    /// <summary>The latest recorded price of an asset, if any transaction carries one.</summary>
    public decimal? LatestPrice(string assetId) =>
        Entries.Where(e => e.Price != null && string.Equals(e.AssetId, assetId, StringComparison.OrdinalIgnoreCase))
            .Select(e => e.Price).LastOrDefault();

    /// <summary>Balances per asset (and account), from the signed amounts.</summary>
    public Dictionary<(string AssetId, Guid AccountId), decimal> Balances(DateTimeOffset? until = null) =>
        Entries.Where(e => until == null || e.Timestamp <= until)
            .GroupBy(e => (e.AssetId, e.AccountId))
            .ToDictionary(g => g.Key, g => g.Sum(e => e.Amount));

    /// <summary>Years that have transactions.</summary>
    public IEnumerable<int> Years => Entries.Select(e => e.Timestamp.Year).Distinct().Order();
}
