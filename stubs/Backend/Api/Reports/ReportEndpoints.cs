/*
 * Serves the report endpoints and recomputes everything on each request. Compute builds a fresh
 * ReportCalculator from the individual's stored ledger entries and that individual's per-year
 * rules, holding the settings lock while it does. Reads that name a report go through ForReport,
 * which turns the report id into its tax year (404 when the id is unknown). They then filter the
 * calculator's disposals, receipts, outflows or year-end lots to that year, sort and page them
 * with Page, and format decimals through Ledger.Format. Settings and override writes change the
 * per-individual settings under the same lock; they, syncs and exports queue realtime events for
 * the calling user through Later.Run. An export is recorded at once, its CSV is built during the
 * request, and the queued work attaches the CSV and marks the file completed; downloads pass
 * HasPurchase first.
 */
using System.Globalization;
using System.Reflection;
using System.Text;
using DorvoVan.Common.Enums;
using DorvoVan.Messaging.ReportService;
using DorvoVan.Messaging.ReportService.AssetHoldings;
using DorvoVan.Messaging.ReportService.Export;
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.Stubs.Backend.Realtime;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.ReportService;
using Newtonsoft.Json;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;
using CommonExportType = DorvoVan.Common.ExportType;
using ReportDecimal = DorvoVan.UI.API.Clients.ReportService.Decimal;
using ReportTransactionModel = DorvoVan.UI.API.Clients.ReportService.TransactionModel;

namespace DorvoVan.Stubs.Backend.Api.Reports;

/// <summary>
/// Stand-in for the report service (report-service/): report settings, per-year overrides and safe
/// harbor, the settings options, the reports of each tax year, the portfolio and the exports, all
/// computed by <see cref="ReportCalculator"/> from the transactions the transactions stand-in
/// stores. Downloads stay behind the purchase check, which the billing stand-in answers unpaid.
/// </summary>
public class ReportEndpoints : IApiStandIn
{
    /// <summary>One store per host (each host maps its own instance), as the transactions store is.</summary>
    private readonly ReportSettingsStore Settings = new();

    public void Map(RouteGroupBuilder api)
    {
        var store = TransactionStore.For(((IEndpointRouteBuilder)api).ServiceProvider);
        var service = api.MapGroup("/report-service");
        service.MapGet("/settings-options", () => Json(ReportSettingsStore.Options()));

        var individual = IndividualGroup(service, "");

        // Settings, overrides and safe harbor.
        individual.MapGet("/report-settings", (Guid individualId) => WithSettings(individualId, s =>
            Json(new UserReportSettingsModel { Country = ReportSettingsStore.CountryObject(s.Country), FrozenReportYear = s.FrozenReportYear })));
        individual.MapPut("/report-settings", async (Guid individualId, HttpContext context) =>
        {
            var command = await ReadAsync<UpdateUserReportSettingsCommand>(context.Request);
            WithSettings(individualId, s =>
            {
                s.Country = command.Country?.Value ?? s.Country;
                s.FrozenReportYear = command.FrozenReportYear;
                return Results.Ok();
            });
            ReportsUpdated(context, store, individualId, null);
            return Results.Ok();
        });
        individual.MapGet("/report-configuration-overrides", (Guid individualId) => WithSettings(individualId, s =>
            Json(s.Years.Values.OrderBy(o => o.Year).Prepend(s.Default).ToList())));
        individual.MapPut("/report-configuration-overrides", async (Guid individualId, HttpContext context) =>
        {
            var command = await ReadAsync<UpdateUserReportOverridesCommand>(context.Request);
            var model = new UserReportOverridesModel
            {
                Year = command.Year,
                CalculationMethod = command.CalculationMethod?.Value is { } value && Enum.IsDefined(typeof(CalculationMethod), value)
                    ? ReportSettingsStore.MethodObject((CalculationMethod)value)
                    : ReportSettingsStore.MethodObject(ReportSettingsStore.DefaultMethod),
                AreGiftsTaxable = command.AreGiftsTaxable,
                AreAirdropsTaxable = command.AreAirdropsTaxable,
                AreForksTaxable = command.AreForksTaxable,
                IsMiningIncomeTaxable = command.IsMiningIncomeTaxable,
                IsBridgeTaxable = command.IsBridgeTaxable,
            };
            WithSettings(individualId, s =>
            {
                if (command.Year is { } year)
                    s.Years[year] = model;
                else
                    s.Default = model;
                return Results.Ok();
            });
            ReportsUpdated(context, store, individualId, command.Year);
            return Results.Ok();
        });
        individual.MapDelete("/report-configuration-overrides/{year:int}", (Guid individualId, int year, HttpContext context) =>
        {
            WithSettings(individualId, s => s.Years.Remove(year));
            ReportsUpdated(context, store, individualId, year);
            return Results.NoContent();
        });
        individual.MapGet("/report-settings/safe-harbor", (Guid individualId) =>
        {
            // Safe harbor is a US rule for whoever held assets before the per-wallet rules began: an
            // individual reporting in the USA with transactions.
            var hasTransactions = store.Entries(individualId).Any(e => !e.Ignored);
            return WithSettings(individualId, s => Json(new SafeHarborGlobalAllocationModel
            {
                Option = ReportSettingsStore.Options().SafeHarborGlobalAllocationOptions.FirstOrDefault(o => o.Value == s.SafeHarborOption)
                         ?? new SafeHarborGlobalAllocationOptionEnumObject { Value = s.SafeHarborOption },
                Enabled = hasTransactions && s.Country == (int)DorvoVan.Common.Country.USA,
            }));
        });
        individual.MapPut("/report-settings/safe-harbor", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<UpdateSafeHarborConfigurationCommand>(request);
            return WithSettings(individualId, s =>
            {
                s.SafeHarborOption = command.Option?.Value;
                return Results.Ok();
            });
        });

        // Projections: the stand-in computes on every read, so syncing only confirms by events.
        individual.MapPost("/sync-projections", (Guid individualId, HttpContext context) =>
        {
            var user = UserOf(context, individualId);
            var events = context.RequestServices.GetRequiredService<RealtimeEvents>();
            var sequenceId = store.Get(individualId).Version;
            // A year whose report did not exist yet gets one (Created); the others are recomputed (Updated).
            var reportIds = ReportYears(store, individualId).Select(y => WithSettings(individualId, s =>
                (Change: s.ReportIds.ContainsKey(y) ? DataChangeType.Updated : DataChangeType.Created, Id: s.ReportId(y)))).ToList();
            if (user is { } userId)
                Later.Run(async () =>
                {
                    foreach (var (change, reportId) in reportIds)
                        await events.SendAsync(userId, new ReportUpdated { ReportId = reportId, ChangeType = change });
                    await events.SendAsync(userId, new AssetHoldingsGenerated { SequenceId = sequenceId });
                    await events.SendAsync(userId, new ReportSyncCompleted());
                });
            return Results.StatusCode(StatusCodes.Status202Accepted);
        });

        // Reports of each tax year.
        var reports = individual.MapGroup("/reports");
        reports.MapGet("/basic-report-info", (Guid individualId) =>
        {
            var all = store.Entries(individualId);
            return Json(ReportYears(store, individualId).Select(year =>
            {
                var counts = Counts(all, year);
                return new BasicReportInfoDTO
                {
                    ReportId = WithSettings(individualId, s => s.ReportId(year)),
                    Year = year,
                    Status = ReportStatus.Success,
                    TotalTxCount = counts.Total,
                    TradeCount = counts.Trades,
                    IncomingTxCount = counts.Incoming,
                    OutgoingTxCount = counts.Outgoing,
                    SkippedTxCount = counts.Skipped,
                    UnknownTxCount = counts.Unknown,
                };
            }).ToList());
        });
        reports.MapGet("/{reportId:guid}", (Guid individualId, Guid reportId) => ForReport(store, individualId, reportId, (r, year) =>
        {
            var counts = Counts(store.Entries(individualId), year);
            return Json(new ReportResponse
            {
                ReportYear = year,
                CalculationMethod = r.Settings.RulesOf(year).Method,
                TotalTxCount = counts.Total,
                TradeCount = counts.Trades,
                IncomingCount = counts.Incoming,
                OutgoingCount = counts.Outgoing,
                SkippedTxCount = counts.Skipped,
                UnknownTxCount = counts.Unknown,
            });
        }));
        reports.MapGet("/{reportId:guid}/summary", (Guid individualId, Guid reportId) => ForReport(store, individualId, reportId, (r, year) =>
        {
            var gains = r.Calc.Disposals.Where(d => d.Sold.Year == year).ToList();
            var rules = r.Settings.RulesOf(year);
            var totals = r.Calc.Receipts.Where(x => x.Time.Year == year).GroupBy(x => x.Classification)
                .Select(g => (g.Key, Value: g.Sum(x => x.Value), Taxable: ReportCalculator.IsTaxableIncome(g.Key, rules)))
                .Concat(r.Calc.Outflows.Where(x => x.Time.Year == year).GroupBy(x => x.Classification)
                    .Select(g => (g.Key, Value: g.Sum(x => x.Value), Taxable: ReportCalculator.IsDisposal(g.Key, rules))))
                .ToDictionary(t => t.Key.ToString(CultureInfo.InvariantCulture), t => new TransactionTypeTotal { Value = Format(t.Value), IsTaxable = t.Taxable });
            return Json(new ReportSummaryResponse
            {
                TotalsPerTransactionType = totals,
                OtherIncome = Format(r.Calc.Receipts.Where(x => x.Time.Year == year && x.Classification == Classifications.OtherIncome.Value).Sum(x => x.Value)),
                LongTermGain = Format(gains.Where(d => d.Term == Term.Long).Sum(d => d.Gain)),
                ShortTermGain = Format(gains.Where(d => d.Term == Term.Short).Sum(d => d.Gain)),
                TotalLoss = Format(gains.Where(d => d.Gain < 0).Sum(d => d.Gain)),
                TotalProfit = Format(gains.Where(d => d.Gain > 0).Sum(d => d.Gain)),
                RequirePurchase = !HasPurchase(individualId, year),
            });
        }));
        reports.MapGet("/{reportId:guid}/capital-gains", (Guid individualId, Guid reportId, int? startIndex, int? itemCount, string? sortColumn,
                string? sortOrder, string? term, bool? assumedZeroBasis, string? assetId, long? startingAtMs, long? endingAtMs, string? returnType) =>
            ForReport(store, individualId, reportId, (r, year) =>
            {
                var items = Gains(r.Calc, year, term, assumedZeroBasis, assetId, startingAtMs, endingAtMs, returnType).Select(ToCapitalGain);
                return Json(Page(items, sortColumn, sortOrder, startIndex, itemCount,
                    (list, total) => new CapitalGainPaginatedResponse { Items = list, TotalItemCount = total }));
            }));
        reports.MapGet("/{reportId:guid}/grouped-capital-gains", (Guid individualId, Guid reportId, int? startIndex, int? itemCount, string? sortColumn,
                string? sortOrder, string? term, bool? assumedZeroBasis, string? assetId, long? startingAtMs, long? endingAtMs, string? returnType) =>
            ForReport(store, individualId, reportId, (r, year) =>
            {
                var items = Gains(r.Calc, year, term, assumedZeroBasis, assetId, startingAtMs, endingAtMs, returnType)
                    .GroupBy(d => d.AssetId)
                    .Select(g => new GroupedCapitalGain { AssetId = g.Key, Amount = Format(g.Sum(d => d.Amount)), GainLoss = Format(g.Sum(d => d.Gain)) });
                return Json(Page(items, sortColumn, sortOrder, startIndex, itemCount,
                    (list, total) => new GroupedCapitalGainPaginatedResponse { Items = list, TotalItemCount = total }));
            }));
        reports.MapGet("/{reportId:guid}/distinct-capital-gains-assets", (Guid individualId, Guid reportId, string? term, bool? assumedZeroBasis,
                string? assetId, long? startingAtMs, long? endingAtMs, string? returnType) =>
            ForReport(store, individualId, reportId, (r, year) =>
                Json(Gains(r.Calc, year, term, assumedZeroBasis, null, startingAtMs, endingAtMs, returnType)
                    .Select(d => d.AssetId).Distinct().Order().ToList())));
        reports.MapGet("/{reportId:guid}/closing-positions", (Guid individualId, Guid reportId, int? startIndex, int? itemCount, string? sortColumn,
                string? sortOrder, string? assetId) =>
            ForReport(store, individualId, reportId, (r, year) =>
            {
                var items = r.Calc.OpenLotsAt(year).Where(p => assetId == null || p.AssetId == assetId)
                    .Select(p => new AssetClosingPositionDto
                    {
                        Asset = p.AssetId, Amount = Format(p.Lot.Amount), AcquisitionDate = p.Lot.Acquired, CostBasis = Format(p.Lot.Basis ?? 0),
                    });
                return Json(Page(items, sortColumn, sortOrder, startIndex, itemCount,
                    (list, total) => new AssetClosingPositionDtoPaginatedResponse { Items = list, TotalItemCount = total }));
            }));
        reports.MapGet("/{reportId:guid}/distinct-closing-positions-assets", (Guid individualId, Guid reportId) =>
            ForReport(store, individualId, reportId, (r, year) => Json(r.Calc.OpenLotsAt(year).Select(p => p.AssetId).Distinct().Order().ToList())));
        reports.MapGet("/{reportId:guid}/incoming-entries", (Guid individualId, Guid reportId, int[]? classifications, int? classification,
                int? startIndex, int? itemCount, string? sortColumn, string? sortOrder) =>
            ForReport(store, individualId, reportId, (r, year) =>
            {
                var wanted = Wanted(classifications, classification);
                var items = r.Calc.Receipts.Where(x => x.Time.Year == year && (wanted == null || wanted.Contains(x.Classification)))
                    .Select((x, i) => new IncomingEntry
                    {
                        Id = i + 1, LedgerEntryId = x.TransactionId, Asset = x.AssetId, Amount = Format(x.Amount), Timestamp = x.Time,
                        FairMarketValue = Format(x.Value), HistoricalPrice = x.Price is { } p ? Format(p) : null,
                    });
                return Json(Page(items, sortColumn, sortOrder, startIndex, itemCount,
                    (list, total) => new IncomingEntryPaginatedResponse { Items = list, TotalItemCount = total }));
            }));
        reports.MapGet("/{reportId:guid}/outgoing-entries", (Guid individualId, Guid reportId, int[]? classifications, int? classification,
                int? startIndex, int? itemCount) =>
            ForReport(store, individualId, reportId, (r, year) =>
            {
                var wanted = Wanted(classifications, classification);
                var items = r.Calc.Outflows.Where(x => x.Time.Year == year && (wanted == null || wanted.Contains(x.Classification)))
                    .Select((x, i) => new OutgoingEntry
                    {
                        Id = i + 1, LedgerEntryId = x.TransactionId, Asset = x.AssetId, Amount = Format(x.Amount), Timestamp = x.Time,
                        FairMarketValue = Format(x.Value), CostBasis = Format(x.CostBasis),
                    });
                return Json(Page(items, null, null, startIndex, itemCount,
                    (list, total) => new OutgoingEntryPaginatedResponse { Items = list, TotalItemCount = total }));
            }));
        reports.MapGet("/{reportId:guid}/total-income-value", (Guid individualId, Guid reportId) => ForReport(store, individualId, reportId, (r, year) =>
            Json(new TotalIncomeValueResult { Value = Format(r.Calc.Receipts.Where(x => x.Time.Year == year && x.Taxable).Sum(x => x.Value)) })));
        reports.MapGet("/{reportId:guid}/total-value", (Guid individualId, Guid reportId) => ForReport(store, individualId, reportId, (r, year) =>
            Json(new TotalValueResult
            {
                Value = Format(r.Calc.OpenLotsAt(year).GroupBy(p => p.AssetId).Sum(g => g.Sum(p => p.Lot.Amount) * (r.Calc.LatestPrice(g.Key) ?? 0))),
            })));
        reports.MapGet("/{reportId:guid}/loss-harvesting", (Guid individualId, Guid reportId) => ForReport(store, individualId, reportId, (r, _) =>
            Json(r.Calc.OpenLots.GroupBy(p => p.AssetId).Select(g =>
                {
                    var balance = g.Sum(p => p.Lot.Amount);
                    var basis = g.Sum(p => p.Lot.Basis ?? 0);
                    var price = r.Calc.LatestPrice(g.Key) ?? 0;
                    return new AssetLossHarvesting
                    {
                        AssetId = g.Key, TickerSymbol = g.Key, CurrentBalance = Format(balance), CurrentCostBasis = Format(basis),
                        CurrentMarketPrice = Format(price), CurrentMarketValue = Format(balance * price),
                        UnrealizedLosses = Format(balance * price - basis), HomeCurrency = r.Settings.HomeCurrency,
                    };
                })
                .Where(x => decimal.Parse(x.UnrealizedLosses, CultureInfo.InvariantCulture) < 0).ToList())));
        reports.MapGet("/{reportId:guid}/time-series-capital-gains", (Guid individualId, Guid reportId, string? chartTimeSpan) =>
            ForReport(store, individualId, reportId, (r, year) =>
            {
                // The chart ends with the tax year, or now while the year lasts.
                var yearEnd = new DateTimeOffset(year + 1, 1, 1, 0, 0, 0, TimeSpan.Zero);
                var end = yearEnd > DateTimeOffset.UtcNow ? DateTimeOffset.UtcNow : yearEnd;
                var yearStart = new DateTimeOffset(year, 1, 1, 0, 0, 0, TimeSpan.Zero);
                var start = ParseEnum<ChartTimeSpan>(chartTimeSpan) switch
                {
                    ChartTimeSpan.Week => end.AddDays(-7),
                    ChartTimeSpan.Month => end.AddMonths(-1),
                    ChartTimeSpan.ThreeMonths => end.AddMonths(-3),
                    ChartTimeSpan.SixMonths => end.AddMonths(-6),
                    _ => yearStart,
                };
                if (start < yearStart)
                    start = yearStart;
                var gains = r.Calc.Disposals.Where(d => d.Sold.Year == year).ToList();
                var points = new Dictionary<string, CapitalGainDataPoint>
                {
                    [Ms(start)] = new() { CapitalGain = Format(gains.Where(d => d.Sold < start).Sum(d => d.Gain)) },
                };
                foreach (var d in gains.Where(d => d.Sold >= start))
                    points[Ms(d.Sold)] = new CapitalGainDataPoint { CapitalGain = Format(gains.Where(x => x.Sold <= d.Sold).Sum(x => x.Gain)) };
                points[Ms(end)] = new CapitalGainDataPoint { CapitalGain = Format(gains.Sum(d => d.Gain)) };
                return Json(points);
            }));
        reports.MapGet("/{reportId:guid}/capital-gains-with-warning-impact", (Guid individualId, Guid reportId) =>
            ForReport(store, individualId, reportId, (r, year) =>
            {
                var gains = r.Calc.Disposals.Where(d => d.Sold.Year == year).ToList();
                return Json(new CapitalGainsWithWarningImpactResponse
                {
                    CapitalGainsTotal = Format(gains.Sum(d => d.Gain)),
                    PotentialReportImpactTotal = Format(gains.Sum(Impact)),
                });
            }));
        reports.MapGet("/tax-activity-summary", (Guid individualId) =>
        {
            var r = Compute(store, individualId);
            return Json(ReportYears(store, individualId).Select(year => new TaxActivitySummaryResponse
            {
                TaxYear = year,
                TotalGains = Format(r.Calc.Disposals.Where(d => d.Sold.Year == year).Sum(d => d.Gain)),
                TotalIncome = Format(r.Calc.Receipts.Where(x => x.Time.Year == year && x.Taxable).Sum(x => x.Value)),
                RequiresPurchase = !HasPurchase(individualId, year),
            }).ToList());
        });
        reports.MapGet("/missing-basis-summary", (Guid individualId, string? assetId) =>
        {
            var missing = Compute(store, individualId).Calc.Disposals.Where(d => d.MissingBasis && (assetId == null || d.AssetId == assetId)).ToList();
            return Json(new MissingBasisSummaryResult
            {
                Total = Format(missing.Sum(d => d.MissingBasisAmount)),
                PotentialImpact = Format(missing.Sum(Impact)),
                FirstDisposalDate = missing.FirstOrDefault()?.Sold,
                FirstDisposalTransactionId = missing.FirstOrDefault()?.TransactionId,
            });
        });
        reports.MapPost("/assets-missing-basis-impact", async (Guid individualId, HttpRequest request) =>
        {
            var query = await ReadAsync<GetAssetsMissingBasisImpactQuery>(request);
            var disposals = Compute(store, individualId).Calc.Disposals;
            return Json((query.AssetIds ?? []).Distinct().ToDictionary(a => a, a => Format(disposals.Where(d => d.AssetId == a).Sum(Impact))));
        });

        // One transaction's figures.
        var transactions = individual.MapGroup("/transactions");
        transactions.MapGet("/{transactionId:long}/capital-gains", (Guid individualId, long transactionId) =>
        {
            var disposals = Compute(store, individualId).Calc.Disposals.Where(d => d.TransactionId == transactionId).ToList();
            return Json(new TransactionCapitalGain
            {
                CostBasis = Format(disposals.Sum(d => d.CostBasis)),
                Gain = Format(disposals.Sum(d => d.Gain)),
                Proceeds = Format(disposals.Sum(d => d.Proceeds)),
                MissingCostBasisEntries = disposals.Where(d => d.MissingBasis).Select(d => new MissingCostBasisEntry { Gain = Format(Impact(d)) }).ToList(),
            });
        });
        transactions.MapPost("/taxable", async (Guid individualId, HttpRequest request) =>
        {
            var query = await ReadAsync<GetTransactionTaxableQuery>(request);
            var model = query.Transaction ?? new ReportTransactionModel();
            var records = (model.Records ?? new Dictionary<string, Record>()).Values.ToList();
            var time = records.Where(r => r.Timestamp != null).Select(r => DateTimeOffset.FromUnixTimeSeconds(r.Timestamp.Seconds)).DefaultIfEmpty(DateTimeOffset.UtcNow).Min();
            var zone = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(z => z.Id == query.TimeZoneId) ?? TimeZoneInfo.Utc;
            var year = TimeZoneInfo.ConvertTime(time, zone).Year;
            var hasOutflow = records.Any(r => ToDecimal(r.Amount) < 0 && !IsFeeRecord(r) && !ReportCalculator.IsFiat(r.AssetId ?? ""));
            var rules = WithSettings(individualId, s => s.RulesOf(year));
            return Json(StoredTransaction.ForcedTaxable(model.Metadata) ?? ReportCalculator.IsTaxable(model.Classification?.Identifier ?? 0, hasOutflow, rules));
        });
        transactions.MapPost("/{transactionId:long}/breakdown", async (Guid individualId, long transactionId, HttpRequest request) =>
        {
            var query = await ReadAsync<GetTransactionCapitalGainsBreakdownQuery>(request);
            var model = query.Transaction ?? new ReportTransactionModel();
            var disposals = Compute(store, individualId).Calc.Disposals.Where(d => d.TransactionId == transactionId).ToList();
            var result = new CapitalGainsBreakdownResult();
            foreach (var (key, record) in model.Records ?? new Dictionary<string, Record>())
            {
                var amount = ToDecimal(record.Amount);
                var price = (model.HistoricalPrices ?? new Dictionary<string, PriceItem>()).Values
                    .FirstOrDefault(p => p.AssetId == record.AssetId && p.Price != null) is { } item ? ToDecimal(item.Price) : (decimal?)null;
                var value = Math.Abs(amount) * (price ?? 0);
                result.MarketValues[key] = new AssetValue { AssetId = record.AssetId, Value = Format(value) };
                if (IsFeeRecord(record))
                    result.AppliedFeeValues[key] = [new AppliedFee { AssetId = record.AssetId, Value = Format(value), Destination = AppliedFeeDestination.Proceeds }];
                else if (amount > 0)
                    result.ReceivedBasisValues[key] = new AssetValue { AssetId = record.AssetId, Value = Format(value) };
                else if (amount < 0 && disposals.Where(d => d.AssetId == record.AssetId).ToList() is { Count: > 0 } lots)
                {
                    result.BasisValues[key] = new AssetValue { AssetId = record.AssetId, Value = Format(lots.Sum(d => d.CostBasis)) };
                    result.ProceedValues[key] = new AssetValue { AssetId = record.AssetId, Value = Format(lots.Sum(d => d.Proceeds)) };
                }
            }
            return Json(result);
        });
        individual.MapPost("/portfolio-data", async (Guid individualId, HttpRequest request) =>
        {
            var query = await ReadAsync<GetTransactionsPortfolioDataQuery>(request);
            var calc = Compute(store, individualId).Calc;
            return Json((query.TransactionIds ?? []).Distinct().ToDictionary(id => id.ToString(CultureInfo.InvariantCulture), id => new TransactionPortfolioData
            {
                // A transaction that disposes of nothing has no gain (the client then shows its income).
                Gain = calc.Disposals.Any(d => d.TransactionId == id)
                    ? Format(calc.Disposals.Where(d => d.TransactionId == id && (query.AssumedZeroBasis == true || !d.MissingBasis)).Sum(d => d.Gain))
                    : null,
                Income = Format(calc.Receipts.Where(x => x.TransactionId == id && x.Taxable).Sum(x => x.Value)),
            }));
        });

        // Portfolio.
        individual.MapGet("/portfolio/asset-holdings", (Guid individualId, Guid? platformAccountId, string? sortByMarketValue, string? asset,
            int? startIndex, int? itemCount) =>
        {
            var r = Compute(store, individualId);
            var holdings = Holdings(r, platformAccountId).Where(h => asset == null || string.Equals(h.AssetId, asset, StringComparison.OrdinalIgnoreCase));
            // Allocation is each holding's share of the value held (negative balances hold none).
            var total = Holdings(r, platformAccountId).Sum(h => Math.Max(Parse(h.MarketValue), 0));
            foreach (var h in holdings)
                h.Allocation = Format(total == 0 ? 0 : Math.Max(Parse(h.MarketValue), 0) / total);
            var ordered = ParseEnum<SortOrder>(sortByMarketValue) == SortOrder.Ascending
                ? holdings.OrderBy(h => Parse(h.MarketValue))
                : holdings.OrderByDescending(h => Parse(h.MarketValue));
            var list = ordered.ToList();
            var version = store.Get(individualId).Version;
            return Json(new AssetHoldingsModel
            {
                SequenceId = version,
                UpdateAtUtc = store.Get(individualId).LedgerVersion,
                CurrentLiveReportVersion = version,
                AssetHoldingsLiveReportVersion = version,
                Entries = new AssetHoldingsEntryPaginatedResponse
                {
                    Items = list.Skip(startIndex ?? 0).Take(itemCount ?? list.Count).ToList(),
                    TotalItemCount = list.Count,
                },
                AllExcludedNftCount = 0,
            });
        });
        individual.MapGet("/portfolio/asset-holdings/wallet-breakdown", (Guid individualId, string? assetId) =>
        {
            var balances = Compute(store, individualId).Calc.Balances()
                .Where(kv => string.Equals(kv.Key.AssetId, assetId, StringComparison.OrdinalIgnoreCase) && kv.Value != 0).ToList();
            var total = balances.Sum(kv => kv.Value);
            return Json(new AssetHoldingsWalletBreakdownModel
            {
                AssetId = assetId,
                SequenceId = store.Get(individualId).Version,
                Entries = balances.Select(kv => new AssetHoldingsWalletBreakdownEntry
                {
                    PlatformAccountId = kv.Key.AccountId, CalculatedBalance = Format(kv.Value), Allocation = Format(total == 0 ? 0 : kv.Value / total),
                }).ToList(),
            });
        });
        individual.MapGet("/portfolio/cost-basis/time-series", (Guid individualId, string? chartTime) =>
        {
            var series = Compute(store, individualId).Calc.CostBasisSeries;
            var now = DateTimeOffset.UtcNow;
            DateTimeOffset? start = ParseEnum<TimeSeriesWindow>(chartTime) switch
            {
                TimeSeriesWindow.Day => now.AddDays(-1),
                TimeSeriesWindow.Week => now.AddDays(-7),
                TimeSeriesWindow.Month => now.AddMonths(-1),
                TimeSeriesWindow.Year => now.AddYears(-1),
                _ => series.Count > 0 ? series[0].Time : null,
            };
            var points = new Dictionary<string, CostBasisTimeSeriesModel>();
            if (start is { } from)
                points[Ms(from)] = new CostBasisTimeSeriesModel { CostBasis = Format(series.LastOrDefault(p => p.Time <= from).CostBasis) };
            foreach (var (time, basis) in series.Where(p => start == null || p.Time >= start))
                points[Ms(time)] = new CostBasisTimeSeriesModel { CostBasis = Format(basis) };
            points[Ms(now)] = new CostBasisTimeSeriesModel { CostBasis = Format(series.LastOrDefault().CostBasis) };
            return Json(points);
        });

        // Exports.
        reports.MapGet("/{reportId:guid}/export-options", (Guid individualId, Guid reportId) =>
            ForReport(store, individualId, reportId, (_, _) => Json(ExportOptions())));
        reports.MapPost("/{reportId:guid}/export/{exportType}/options/{consolidateOption}", (Guid individualId, Guid reportId, string exportType,
            string consolidateOption, string? exportTypeOption, HttpContext context) =>
        {
            if (ParseEnum<ExportType>(exportType) is not { } type || ParseEnum<ConsolidateOption>(consolidateOption) is null)
                return Error(StatusCodes.Status400BadRequest, "Unknown export type or option.");
            var r = Compute(store, individualId);
            if (r.Settings.YearOf(reportId) is not { } year)
                return NotFound("The report");
            var file = new ExportFile { Id = Guid.NewGuid(), ReportId = reportId, Type = type, Option = ParseEnum<ExportTypeOption>(exportTypeOption) };
            WithSettings(individualId, s => s.Exports[file.Id] = file);
            var user = UserOf(context, individualId);
            var events = context.RequestServices.GetRequiredService<RealtimeEvents>();
            var csv = Csv(r, year, type);
            Later.Run(async () =>
            {
                WithSettings(individualId, _ =>
                {
                    file.Csv = csv;
                    file.Status = ExportStatus.Completed;
                    return file;
                });
                if (user is { } userId)
                    await events.SendAsync(userId, new ExportChanged { ReportId = reportId, ExportFileId = file.Id });
            });
            return Json(file.ToResult(), StatusCodes.Status202Accepted);
        });
        reports.MapGet("/{reportId:guid}/export/{exportFileId:guid}/status", (Guid individualId, Guid reportId, Guid exportFileId) =>
            WithSettings(individualId, s => s.Exports.GetValueOrDefault(exportFileId) is { } file && file.ReportId == reportId
                ? Json(file.ToResult())
                : NotFound("The export")));
        reports.MapGet("/{reportId:guid}/export/status", (Guid individualId, Guid reportId) =>
            WithSettings(individualId, s => Json(s.Exports.Values.Where(f => f.ReportId == reportId).Select(f => f.ToResult()).ToList())));
        reports.MapGet("/{reportId:guid}/export/{exportFileId:guid}/download", (Guid individualId, Guid reportId, Guid exportFileId) =>
        {
            var file = WithSettings(individualId, s => s.Exports.GetValueOrDefault(exportFileId));
            if (file == null || file.ReportId != reportId || file.Status != ExportStatus.Completed)
                return NotFound("The export");
            var year = WithSettings(individualId, s => s.YearOf(reportId)) ?? 0;
            if (!HasPurchase(individualId, year))
                return PurchaseRequired();
            return Results.File(Encoding.UTF8.GetBytes(file.Csv ?? ""), "text/csv", FileName(file.Type, year));
        });
        reports.MapGet("/{reportId:guid}/download/{exportType}/options/{consolidateOption}", (Guid individualId, Guid reportId, string exportType,
            string consolidateOption) =>
        {
            if (ParseEnum<ExportType>(exportType) is not { } type || ParseEnum<ConsolidateOption>(consolidateOption) is null)
                return Error(StatusCodes.Status400BadRequest, "Unknown export type or option.");
            var r = Compute(store, individualId);
            if (r.Settings.YearOf(reportId) is not { } year)
                return NotFound("The report");
            if (!HasPurchase(individualId, year))
                return PurchaseRequired();
            return Results.File(Encoding.UTF8.GetBytes(Csv(r, year, type)), "text/csv", FileName(type, year));
        });
    }

    private sealed record Computed(ReportCalculator Calc, IndividualReportSettings Settings);

    private Computed Compute(TransactionStore store, Guid individualId)
    {
        var settings = Settings.Get(individualId);
        var entries = store.Entries(individualId);
        lock (settings.Lock)
            return new Computed(new ReportCalculator(entries, settings.RulesOf), settings);
    }

    private T WithSettings<T>(Guid individualId, Func<IndividualReportSettings, T> work)
    {
        var settings = Settings.Get(individualId);
        lock (settings.Lock)
            return work(settings);
    }

    private IResult ForReport(TransactionStore store, Guid individualId, Guid reportId, Func<Computed, int, IResult> read)
    {
        var r = Compute(store, individualId);
        return WithSettings(individualId, s => s.YearOf(reportId)) is { } year ? read(r, year) : NotFound("The report");
    }

    /// <summary>A report for every tax year from the first transaction's to this one (or the last transaction's).</summary>
    private List<int> ReportYears(TransactionStore store, Guid individualId)
    {
        var years = store.Entries(individualId).Where(e => !e.Ignored).Select(e => e.Timestamp.Year).ToList();
        if (years.Count == 0)
            return [];
        var last = Math.Max(years.Max(), DateTimeOffset.UtcNow.Year);
        return Enumerable.Range(years.Min(), last - years.Min() + 1).ToList();
    }

    /// <summary>Transactions of a year: all, trades, only incoming, only outgoing, ignored and unclassified.</summary>
    private static (int Total, int Trades, int Incoming, int Outgoing, int Skipped, int Unknown) Counts(IReadOnlyList<LedgerEntry> entries, int year)
    {
        var transactions = entries.Where(e => e.Timestamp.Year == year).GroupBy(e => e.TransactionId).ToList();
        var kept = transactions.Where(t => !t.First().Ignored).ToList();
        bool In(IGrouping<long, LedgerEntry> t) => t.Any(e => e.Amount > 0 && !e.IsFee);
        bool Out(IGrouping<long, LedgerEntry> t) => t.Any(e => e.Amount < 0 && !e.IsFee);
        return (transactions.Count, kept.Count(t => In(t) && Out(t)), kept.Count(t => In(t) && !Out(t)), kept.Count(t => Out(t) && !In(t)),
            transactions.Count - kept.Count, kept.Count(t => t.First().Classification == Classifications.Unknown.Value));
    }

    /// <summary>Sends ReportUpdated for the reports a settings change touches (one year, or all).</summary>
    private void ReportsUpdated(HttpContext context, TransactionStore store, Guid individualId, int? year)
    {
        if (UserOf(context, individualId) is not { } userId)
            return;
        var events = context.RequestServices.GetRequiredService<RealtimeEvents>();
        var ids = ReportYears(store, individualId).Where(y => year == null || y == year).Select(y => WithSettings(individualId, s => s.ReportId(y))).ToList();
        Later.Run(async () =>
        {
            foreach (var id in ids)
                await events.SendAsync(userId, new ReportUpdated { ReportId = id, ChangeType = DataChangeType.Updated });
        });
    }

    /// <summary>
    /// The purchase check of downloads and figures. The billing stand-in answers unpaid: no
    /// purchase exists, so every report requires one.
    /// </summary>
    private static bool HasPurchase(Guid individualId, int year) => false;

    private static IResult PurchaseRequired() =>
        Error(StatusCodes.Status402PaymentRequired, "A purchase is required to download this report.");

    private static IEnumerable<Disposal> Gains(ReportCalculator calc, int year, string? term, bool? assumedZeroBasis, string? assetId,
        long? startingAtMs, long? endingAtMs, string? returnType)
    {
        var wantedTerm = ParseEnum<Term>(term);
        var wantedReturn = ParseEnum<ReturnType>(returnType);
        return calc.Disposals.Where(d => d.Sold.Year == year
                                         && (wantedTerm == null || d.Term == wantedTerm)
                                         && (assumedZeroBasis != true || d.MissingBasis)
                                         && (assetId == null || d.AssetId == assetId)
                                         && (startingAtMs == null || d.Sold.ToUnixTimeMilliseconds() >= startingAtMs)
                                         && (endingAtMs == null || d.Sold.ToUnixTimeMilliseconds() <= endingAtMs)
                                         && (wantedReturn == null || (wantedReturn == ReturnType.Profit ? d.Gain >= 0 : d.Gain < 0)));
    }

    private static CapitalGain ToCapitalGain(Disposal d) => new()
    {
        Id = d.Id, LedgerEntryId = d.TransactionId, AssetId = d.AssetId, Amount = Format(d.Amount), DateAcquired = d.Acquired, DateSold = d.Sold,
        CostBasis = Format(d.CostBasis), Proceeds = Format(d.Proceeds), GainLoss = Format(d.Gain),
    };

    /// <summary>The part of a disposal's gain that stands only because some of it had no basis.</summary>
    private static decimal Impact(Disposal d) => d.Amount == 0 ? 0 : d.Proceeds * d.MissingBasisAmount / d.Amount;

    private static HashSet<int>? Wanted(int[]? classifications, int? classification) =>
        classifications is { Length: > 0 } || classification != null
            ? [.. classifications ?? [], .. classification is { } c ? [c] : Array.Empty<int>()]
            : null;

    private static List<AssetHoldingsEntry> Holdings(Computed r, Guid? platformAccountId)
    {
        var calc = r.Calc;
        var balances = calc.Balances();
        var missingBasis = calc.Disposals.Where(d => d.MissingBasis).Select(d => d.AssetId).ToHashSet(StringComparer.OrdinalIgnoreCase);
        return balances.Keys.Select(k => k.AssetId).Distinct(StringComparer.OrdinalIgnoreCase).Where(a => !ReportCalculator.IsFiat(a)).Select(asset =>
            {
                var accounts = balances.Where(kv => string.Equals(kv.Key.AssetId, asset, StringComparison.OrdinalIgnoreCase)).ToList();
                var total = accounts.Sum(kv => kv.Value);
                var amount = platformAccountId is { } id ? accounts.Where(kv => kv.Key.AccountId == id).Sum(kv => kv.Value) : total;
                var lots = calc.OpenLots.Where(p => string.Equals(p.AssetId, asset, StringComparison.OrdinalIgnoreCase)).ToList();
                var poolBasis = lots.Sum(p => p.Lot.Basis ?? 0);
                var basis = total == 0 ? 0 : poolBasis * amount / total;
                var price = calc.LatestPrice(asset);
                var value = amount * (price ?? 0);
                var warnings = new List<AssetHoldingsWarning>();
                if (total < 0) warnings.Add(AssetHoldingsWarning.AssetNegativeBalance);
                if (price == null) warnings.Add(AssetHoldingsWarning.UnknownPrice);
                if (accounts.Any(kv => kv.Value < 0)) warnings.Add(AssetHoldingsWarning.PlatformNegativeBalance);
                if (accounts.Count(kv => kv.Value > 0) > 1) warnings.Add(AssetHoldingsWarning.AssetHeldOnMultiplePlatforms);
                if (missingBasis.Contains(asset) || lots.Any(p => p.Lot.Basis == null)) warnings.Add(AssetHoldingsWarning.MissingBasis);
                return new AssetHoldingsEntry
                {
                    AssetId = asset, PlatformAccountId = platformAccountId, Currency = r.Settings.HomeCurrency, Amount = Format(amount),
                    CostBasis = Format(basis), LatestPrice = price is { } p ? Format(p) : null, MarketValue = Format(value),
                    UnrealizedReturn = Format(value - basis), AssetPoolAmount = Format(lots.Sum(p => p.Lot.Amount)), Warnings = warnings,
                };
            })
            .Where(h => Parse(h.Amount) != 0)
            .ToList();
    }

    /// <summary>
    /// The reports one can download, as the client numbers them (its export types), grouped by the
    /// categories its download dialog knows: transactions, tax reports and files for tax software.
    /// </summary>
    private static List<ExportCategoryGroup> ExportOptions()
    {
        static int CategoryOf(CommonExportType type) => (int)type switch
        {
            >= 101 and <= 105 => 50,
            >= 10 and < 100 => 20,
            _ => 30,
        };
        static string CategoryName(int category) => category switch { 20 => "Transactions", 50 => "Tax Software", _ => "Tax Reports" };
        return Enum.GetValues<CommonExportType>().GroupBy(CategoryOf).OrderBy(g => g.Key).Select(g => new ExportCategoryGroup
        {
            Category = new ExportCategoryEnumObject { Value = g.Key, Description = CategoryName(g.Key) },
            Options = g.Select(type => new ExportOption
            {
                ExportType = new ExportTypeEnumObject { Value = (int)type, Description = DescriptionOf(type) },
                Description = DescriptionOf(type),
                GuideUrl = null,
                CanConsolidate = false,
                // Canadian returns are filed per province: the client's province options.
                ExportTypeOptions = type == CommonExportType.CraScheduleAndTaxReturn
                    ? Enum.GetValues<ExportTypeOption>().Select(o => new ExportTypeOptionEnumObject { Value = (int)o, Description = o.ToString() }).ToList()
                    : [],
            }).ToList(),
        }).ToList();
    }

    private static string DescriptionOf(CommonExportType type) =>
        typeof(CommonExportType).GetField(type.ToString())?.GetCustomAttribute<System.ComponentModel.DescriptionAttribute>()?.Description ?? type.ToString();

    private static string FileName(ExportType type, int year) => $"{ReportSettingsStore.EnumMemberValue(type)} ({year}).csv";

    /// <summary>The CSV of an export: income, closing positions, or the capital gains (of one term where the type says so).</summary>
    private static string Csv(Computed r, int year, ExportType type)
    {
        var csv = new StringBuilder();
        switch (type)
        {
            case ExportType.Income:
                csv.AppendLine("date,asset,amount,price,value,classification,taxable");
                foreach (var x in r.Calc.Receipts.Where(x => x.Time.Year == year))
                    csv.AppendLine(string.Join(',', x.Time.ToString("O"), Cell(x.AssetId), Format(x.Amount), x.Price is { } p ? Format(p) : "",
                        Format(x.Value), Cell(Classifications.All.FirstOrDefault(c => c.Value == x.Classification)?.Name ?? ""), x.Taxable ? "true" : "false"));
                break;
            case ExportType.Closing or ExportType.BalanceReport:
                csv.AppendLine("asset,amount,acquired,cost basis");
                foreach (var (asset, lot) in r.Calc.OpenLotsAt(year))
                    csv.AppendLine(string.Join(',', Cell(asset), Format(lot.Amount), lot.Acquired.ToString("O"), Format(lot.Basis ?? 0)));
                break;
            default:
                var term = type switch { ExportType.ShortTermGains => Term.Short, ExportType.LongTermGains => Term.Long, _ => (Term?)null };
                csv.AppendLine("asset,amount,date acquired,date sold,proceeds,cost basis,gain or loss,term");
                foreach (var d in r.Calc.Disposals.Where(d => d.Sold.Year == year && (term == null || d.Term == term)))
                    csv.AppendLine(string.Join(',', Cell(d.AssetId), Format(d.Amount), d.Acquired?.ToString("O") ?? "", d.Sold.ToString("O"),
                        Format(d.Proceeds), Format(d.CostBasis), Format(d.Gain), d.Term));
                break;
        }
        return csv.ToString();
    }

    private static string Cell(string text) => text.Contains(',') || text.Contains('"') ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;

    /// <summary>Sorts by the column the client names (a property or its JSON name; numbers as numbers), then pages.</summary>
    private static TResponse Page<T, TResponse>(IEnumerable<T> items, string? sortColumn, string? sortOrder, int? startIndex, int? itemCount,
        Func<List<T>, int, TResponse> response)
    {
        var list = items.ToList();
        var property = string.IsNullOrEmpty(sortColumn) ? null : typeof(T).GetProperties().FirstOrDefault(p =>
            string.Equals(p.Name, sortColumn, StringComparison.OrdinalIgnoreCase)
            || string.Equals(p.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName, sortColumn, StringComparison.OrdinalIgnoreCase));
        if (property != null)
        {
            object? Key(T item) => property.GetValue(item) is string s && decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : property.GetValue(item);
            list = ParseEnum<SortOrder>(sortOrder) == SortOrder.Descending
                ? list.OrderByDescending(Key, Comparer<object?>.Default).ToList()
                : list.OrderBy(Key, Comparer<object?>.Default).ToList();
        }
        return response(list.Skip(startIndex ?? 0).Take(itemCount ?? list.Count).ToList(), list.Count);
    }

    private static bool IsFeeRecord(Record record) =>
        record.Tag is Tag.PlatformFee or Tag.NetworkFee || (record.Tags?.Any(t => t is Tag.PlatformFee or Tag.NetworkFee) ?? false);

    private static decimal ToDecimal(ReportDecimal? value) =>
        value == null ? 0
        : !string.IsNullOrEmpty(value.ValueStr) && decimal.TryParse(value.ValueStr, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed) ? parsed
        : value.Units + value.Nanos / 1_000_000_000m;

    private static decimal Parse(string? text) =>
        decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;

    private static string Format(decimal value) => Ledger.Format(value);

    private static string Ms(DateTimeOffset time) => time.ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture);
}
