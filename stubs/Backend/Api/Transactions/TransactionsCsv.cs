// Columns of the transactions CSV that the file importer reads and the export writes:
//
//   date,type,asset,amount,price,fee,description
//
// One transaction a row, a header row first. date: ISO 8601 (without an offset it is read in the
// time zone sent with the upload); type: a classification name (deposit, withdrawal, transfer,
// buy, sell, trade, income, staking, airdrop, gift-in, gift-out, payment, fee, ...) or its number;
// asset: the asset id; amount: the amount moved, received unless the type is an outgoing one or
// the amount is negative; price: the price of one unit in the individual's currency (optional:
// empty means missing price); fee: a fee paid in the same asset (optional); description: free text
// (quote it when it holds commas).
using System.Globalization;
using System.Text;
using DorvoVan.UI.API.Clients.TransactionsService;

namespace DorvoVan.Stubs.Backend.Api.Transactions;

public static class TransactionsCsv
{
    public const string Header = "date,type,asset,amount,price,fee,description";

    /// <summary>Classification numbers by the type names the CSV uses (the client's own numbering).</summary>
    private static readonly Dictionary<string, int> Types = new(StringComparer.OrdinalIgnoreCase)
    {
        ["unknown"] = 0, ["deposit"] = 1, ["withdrawal"] = 2, ["transfer"] = 3, ["trade"] = 5, ["buy"] = 6,
        ["sell"] = 7, ["airdrop"] = 17, ["income"] = 19, ["gift-in"] = 20, ["interest"] = 21, ["mining"] = 22,
        ["staking"] = 23, ["reward"] = 24, ["gift-out"] = 27, ["payment"] = 28, ["fee"] = 33,
    };

    /// <summary>Types whose amount leaves the account.</summary>
    private static readonly HashSet<int> Outgoing = [2, 7, 27, 28, 33];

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
            var classification = Types.TryGetValue(Cell(1), out var known) ? known
                : int.TryParse(Cell(1), out var number) ? number
                : throw new FormatException($"Line {i + 1}: '{Cell(1)}' is not a transaction type.");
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
            prices["0"] = new PriceItem { AssetId = row.Asset, QuoteAssetId = string.Empty, Price = Ledger.ToApiDecimal(price), Timestamp = time };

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
        var names = Types.GroupBy(t => t.Value).ToDictionary(g => g.Key, g => g.First().Key);
        var csv = new StringBuilder(Header).Append('\n');
        foreach (var t in transactions)
        {
            var date = utc ? t.Timestamp.ToUniversalTime() : t.Timestamp;
            var type = names.GetValueOrDefault(t.Classification) ?? t.Classification.ToString(CultureInfo.InvariantCulture);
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
