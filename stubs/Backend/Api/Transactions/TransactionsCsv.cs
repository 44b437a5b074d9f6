// Columns of the transactions CSV that the file importer reads and the export writes:
//
//   date,type,asset,amount,price,fee,description
//
// One transaction a row, a header row first. date: ISO 8601 (without an offset it is read in the
// time zone sent with the upload); type: a classification's name ("Fiat Buy", "Staking Income"...),
// a short name (deposit, withdrawal, transfer, buy, sell, trade, income, staking, airdrop, gift-in,
// gift-out, payment, fee, ...) or the classification's number;
// asset: the asset id; amount: the amount moved, received unless the type is an outgoing one or
// the amount is negative; price: the price of one unit in the individual's currency (optional:
// empty means missing price); fee: a fee paid in the same asset (optional); description: free text
// (quote it when it holds commas).
using System.Globalization;
using System.Text;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.TransactionsService;

namespace DorvoVan.Stubs.Backend.Api.Transactions;

public static class TransactionsCsv
{
    public const string Header = "date,type,asset,amount,price,fee,description";

    /// <summary>Short type names the CSV accepts beside the classifications' own names.</summary>
    private static readonly Dictionary<string, Classification> Aliases = new(StringComparer.OrdinalIgnoreCase)
    {
        ["deposit"] = Classifications.Deposit, ["withdrawal"] = Classifications.Withdrawal, ["transfer"] = Classifications.Transfer,
        ["trade"] = Classifications.CoinToCoinTrade, ["buy"] = Classifications.FiatBuy, ["sell"] = Classifications.FiatSell,
        ["airdrop"] = Classifications.AirdropIncome, ["income"] = Classifications.Income, ["gift-in"] = Classifications.IncomingGift,
        ["interest"] = Classifications.InterestIncome, ["mining"] = Classifications.MiningIncome, ["staking"] = Classifications.StakingIncome,
        ["reward"] = Classifications.Reward, ["gift-out"] = Classifications.OutgoingGift, ["payment"] = Classifications.Payment,
        ["fee"] = Classifications.Fee,
    };

    /// <summary>Types whose amount leaves the account.</summary>
    private static readonly HashSet<int> Outgoing = new[]
    {
        Classifications.Withdrawal, Classifications.FiatSell, Classifications.OutgoingTrade, Classifications.OutgoingGift,
        Classifications.Payment, Classifications.CasualtyLoss, Classifications.Theft, Classifications.InvestmentLoss,
        Classifications.InterestPayment, Classifications.Fee, Classifications.NetworkFee, Classifications.MiscellaneousFee,
        Classifications.MarginInterestFee,
    }.Select(c => c.Value).ToHashSet();

    private static int? TypeNumber(string type) =>
        Aliases.TryGetValue(type, out var alias) ? alias.Value
        : Classifications.All.FirstOrDefault(c => string.Equals(c.Name, type, StringComparison.OrdinalIgnoreCase))?.Value
        ?? (int.TryParse(type, out var number) ? number : null);

    private static string TypeName(int classification) =>
        Aliases.FirstOrDefault(a => a.Value.Value == classification).Key
        ?? Classifications.All.FirstOrDefault(c => c.Value == classification)?.Name
        ?? classification.ToString(CultureInfo.InvariantCulture);

    public sealed record Row(DateTimeOffset Date, int Classification, string Asset, decimal Amount, decimal? Price, decimal Fee, string Description);

    /// <summary>Reads the rows of a CSV; a line that cannot be read gives its line number in the error.</summary>
    public static List<Row> Read(string text, TimeZoneInfo timeZone)
    {
        var rows = new List<Row>();
        var lines = text.Replace("\r\n", "\n").Split('\n');
        for (var i = 0; i < lines.Length; i++)
        {
            if (string.IsNullOrWhiteSpace(lines[i]) || (i == 0 && lines[i].TrimStart().StartsWith("date", StringComparison.OrdinalIgnoreCase)))
                continue;
            var cells = SplitLine(lines[i]);
            string Cell(int index) => index < cells.Count ? cells[index].Trim() : "";

            if (!TryDate(Cell(0), timeZone, out var date))
                throw new FormatException($"Line {i + 1}: '{Cell(0)}' is not a date.");
            var classification = TypeNumber(Cell(1)) ?? throw new FormatException($"Line {i + 1}: '{Cell(1)}' is not a transaction type.");
            if (Cell(2).Length == 0)
                throw new FormatException($"Line {i + 1}: the asset is missing.");
            if (!decimal.TryParse(Cell(3), NumberStyles.Float, CultureInfo.InvariantCulture, out var amount))
                throw new FormatException($"Line {i + 1}: '{Cell(3)}' is not an amount.");
            decimal? price = decimal.TryParse(Cell(4), NumberStyles.Float, CultureInfo.InvariantCulture, out var p) ? p : null;
            var fee = decimal.TryParse(Cell(5), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? Math.Abs(f) : 0;

            var signed = amount < 0 || Outgoing.Contains(classification) ? -Math.Abs(amount) : amount;
            rows.Add(new Row(date, classification, Cell(2), signed, price, fee, Cell(6)));
        }
        return rows;
    }

    /// <summary>The transaction model of a row: the amount, the fee as a platform fee, the price.</summary>
    public static Transaction ToTransaction(long id, Row row, string importDetailId)
    {
        var time = Ledger.ToTimestamp(row.Date);
        var records = new Dictionary<string, Record>
        {
            ["0"] = new()
            {
                Tag = row.Amount < 0 ? Tag.Debit : Tag.Credit,
                Tags = [row.Amount < 0 ? Tag.Debit : Tag.Credit],
                AssetId = row.Asset,
                Amount = Ledger.ToApiDecimal(row.Amount),
                Timestamp = time,
                PlatformRecordId = $"{importDetailId}-{id}",
                Metadata = new Dictionary<string, string>(),
            },
        };
        if (row.Fee != 0)
            records["1"] = new Record
            {
                Tag = Tag.PlatformFee,
                Tags = [Tag.PlatformFee],
                AssetId = row.Asset,
                Amount = Ledger.ToApiDecimal(-row.Fee),
                Timestamp = time,
                Metadata = new Dictionary<string, string>(),
            };

        var prices = new Dictionary<string, PriceItem>();
        if (row.Price is { } price)
            prices["0"] = new PriceItem { AssetId = row.Asset, QuoteAssetId = string.Empty, Price = Ledger.ToApiDecimal(price), Timestamp = time, PriceSource = new PriceSourceReference { Identifier = 0 } };

        return LedgerQueries.Complete(new Transaction
        {
            Id = id,
            PlatformTransactionId = $"{importDetailId}-{id}",
            Classification = new ClassificationReference { Identifier = row.Classification },
            Records = records,
            HistoricalPrices = prices,
            Description = row.Description,
            Metadata = new Dictionary<string, string>(),
        }, row.Date);
    }

    /// <summary>Writes the transactions in the importer's columns: one row per asset a transaction moves.</summary>
    public static string Write(IEnumerable<StoredTransaction> transactions, bool utc)
    {
        var csv = new StringBuilder(Header).Append('\n');
        foreach (var t in transactions)
        {
            var date = utc ? t.Timestamp.ToUniversalTime() : t.Timestamp;
            var type = Quote(TypeName(t.Classification));
            var entries = t.Entries.ToList();
            foreach (var group in entries.GroupBy(e => e.AssetId))
            {
                var amount = group.Where(e => !e.IsFee).Sum(e => e.Amount);
                var fee = -group.Where(e => e.IsFee).Sum(e => e.Amount);
                if (amount == 0 && fee == 0)
                    continue;
                csv.Append(date.ToString("O", CultureInfo.InvariantCulture)).Append(',')
                    .Append(type).Append(',')
                    .Append(Quote(group.Key)).Append(',')
                    .Append(Ledger.Format(amount)).Append(',')
                    .Append(t.Price(group.Key) is { } price ? Ledger.Format(price) : "").Append(',')
                    .Append(fee == 0 ? "" : Ledger.Format(fee)).Append(',')
                    .Append(Quote(t.Model.Description ?? "")).Append('\n');
            }
        }
        return csv.ToString();
    }

    private static bool TryDate(string text, TimeZoneInfo timeZone, out DateTimeOffset date)
    {
        date = default;
        if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var local))
            return false;
        var hasOffset = text.EndsWith('Z') || text.LastIndexOfAny(['+', '-']) > 9;
        date = hasOffset
            ? DateTimeOffset.Parse(text, CultureInfo.InvariantCulture)
            : new DateTimeOffset(local, timeZone.GetUtcOffset(local));
        return true;
    }

    private static List<string> SplitLine(string line)
    {
        var cells = new List<string>();
        var cell = new StringBuilder();
        var quoted = false;
        for (var i = 0; i < line.Length; i++)
        {
            var c = line[i];
            if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
            else if (c == '"') quoted = !quoted;
            else if (c == ',' && !quoted) { cells.Add(cell.ToString()); cell.Clear(); }
            else cell.Append(c);
        }
        cells.Add(cell.ToString());
        return cells;
    }

    private static string Quote(string value) =>
        value.IndexOfAny([',', '"', '\n']) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
}
