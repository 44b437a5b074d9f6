using System.Text;
using DorvoVan.UI.API.Clients.TransactionsService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Transactions;

using TransactionModel = DorvoVan.UI.API.Clients.TransactionsService.TransactionModel;

/// <summary>
/// Stand-in for the transactions service's transaction endpoints (transactions-service/): search,
/// day headers, details, create, edit, classify, ignore, merge, prices, notes, warnings, balances
/// and export, over the individual's stored transactions.
/// </summary>
public class TransactionsEndpoints : IApiStandIn
{
    public void Map(RouteGroupBuilder api)
    {
        var store = TransactionStore.For(((IEndpointRouteBuilder)api).ServiceProvider);
        var individual = IndividualGroup(api, "/transactions-service");

        var tx = individual.MapGroup("/transactions");

        tx.MapPost("/search", async (Guid individualId, HttpRequest request) =>
        {
            var query = await ReadAsync<SearchTransactionsQuery>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                var found = LedgerQueries.Search(ledger, query);
                var size = query.PageSize > 0 ? query.PageSize : 50;
                var start = Math.Max(query.PageStart, 1);
                var end = Math.Max(query.PageEnd, start);
                var withBalances = query.MetadataOptions?.IncludeAssetBalances == true;
                var balances = withBalances ? LedgerQueries.RunningBalances(ledger) : null;
                var pools = withBalances ? LedgerQueries.PoolBalances(ledger) : null;
                return Json(new SearchTransactionsResult
                {
                    TransactionsList = found.Skip((start - 1) * size).Take((end - start + 1) * size)
                        .Select(t => LedgerQueries.ToResult(ledger, t, query.MetadataOptions, balances, pools)).ToList(),
                    TotalCount = found.Count,
                    LedgerVersion = ledger.LedgerVersion,
                });
            }
        });

        tx.MapPost("/search/headers/day", async (Guid individualId, HttpRequest request) =>
        {
            var query = await ReadAsync<SearchDayHeadersQuery>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                var found = LedgerQueries.Search(ledger, query);
                var headers = new List<SearchDayHeader>();
                for (var i = 0; i < found.Count; i++)
                {
                    var day = new DateTimeOffset(found[i].Timestamp.UtcDateTime.Date, TimeSpan.Zero);
                    if (i == 0 || new DateTimeOffset(found[i - 1].Timestamp.UtcDateTime.Date, TimeSpan.Zero) != day)
                        headers.Add(new SearchDayHeader { Day = day, BeforeIndex = i });
                }
                return Json(headers);
            }
        });

        tx.MapPost("/type-counts", async (Guid individualId, HttpRequest request) =>
        {
            var query = await ReadAsync<GetTransactionTypeCountsQuery>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                var found = LedgerQueries.Search(ledger, query);
                var kinds = found.Select(LedgerQueries.Kind).ToList();
                return Json(new TransactionTypeCounts
                {
                    Trades = kinds.Count(k => k.Trade),
                    Deposits = kinds.Count(k => k.Deposit),
                    Withdrawals = kinds.Count(k => k.Withdrawal),
                    Unmapped = found.Count(t => t.Classification == LedgerQueries.Unclassified),
                });
            }
        });

        tx.MapPost("/{transactionId:long}/row-number", async (Guid individualId, long transactionId, HttpRequest request) =>
        {
            var query = await ReadAsync<GetTransactionRowNumberQuery>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                var index = LedgerQueries.Search(ledger, query).FindIndex(t => t.Id == transactionId);
                return index < 0
                    ? NotFound("The transaction")
                    : Json(new GetTransactionRowNumberResult { TransactionId = transactionId, RowNumber = index });
            }
        });

        tx.MapGet("/{transactionId:long}/details", (Guid individualId, long transactionId) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.Transaction(transactionId) is not { } t)
                    return NotFound("The transaction");
                return Json(new GetTransactionDetailsResponse
                {
                    Balances = LedgerQueries.BalanceEntries(t, LedgerQueries.RunningBalances(ledger)),
                    Prices = (t.Model.HistoricalPrices?.Values ?? []).Select(p => new PriceEntry
                    {
                        AssetId = p.AssetId,
                        QuoteAssetId = p.QuoteAssetId,
                        Price = Ledger.Format(Ledger.ToDecimal(p.Price)),
                        Timestamp = p.Timestamp != null ? Ledger.ToTime(p.Timestamp) : t.Timestamp,
                    }).ToList(),
                    StashedTransactionPlatformAccountMap = t.MergedFrom
                        .Select(m => new StashedTransactionPlatformAccount { StashedTransactionId = m.Id, PlatformAccountId = m.AccountId })
                        .ToList(),
                });
            }
        });

        tx.MapGet("/years/distinct", (Guid individualId) =>
            Read(store, individualId, l => l.Transactions.Select(t => t.Timestamp.Year).Distinct().Order().ToList()));
        tx.MapGet("/classifications/distinct", (Guid individualId) =>
            Read(store, individualId, l => l.Transactions.Select(t => t.Classification).Distinct().Order().ToList()));
        tx.MapGet("/assets/distinct", (Guid individualId) =>
            Read(store, individualId, l => l.Transactions.SelectMany(t => t.Entries).Select(e => e.AssetId).Distinct().Order().ToList()));
        tx.MapGet("/accounts/distinct", (Guid individualId) =>
            Read(store, individualId, l => l.Transactions.Select(t => t.AccountId).Distinct().ToList()));

        individual.MapPost("/accounts/{accountId:guid}/transactions", async (Guid individualId, Guid accountId, HttpRequest request) =>
        {
            var command = await ReadAsync<CreateTransactionCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.Account(accountId) == null)
                    return NotFound("The account");
                var id = store.NextTransactionId();
                ledger.Transactions.Add(new StoredTransaction
                {
                    Id = id,
                    AccountId = accountId,
                    ManuallyCreated = true,
                    Model = LedgerQueries.FromModel(id, command.Transaction ?? new TransactionModel()),
                });
                ledger.Touch();
                return Json(id, StatusCodes.Status201Created);
            }
        });

        tx.MapPut("/{transactionId:long}", async (Guid individualId, long transactionId, HttpRequest request) =>
        {
            var command = await ReadAsync<EditTransactionCommand>(request);
            return Write(store, individualId, transactionId, t =>
            {
                t.Model = LedgerQueries.FromModel(t.Id, command.Transaction ?? new TransactionModel(), t.Model);
                t.Edited = true;
            });
        });

        tx.MapPatch("/{transactionId:long}", async (Guid individualId, long transactionId, HttpRequest request) =>
        {
            var command = await ReadAsync<UpdateTransactionCommand>(request);
            return Write(store, individualId, transactionId, t =>
            {
                foreach (var price in command.HistoricalPrices ?? [])
                    SetPrice(t, price.AssetId, (decimal)price.HistoricalPrice, command.HistoricalCurrency.ToString());
            });
        });

        tx.MapPatch("/bulk-historical-prices", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<BulkUpdateHistoricalPricesCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                foreach (var item in command.HistoricalPrices ?? [])
                {
                    if (ledger.Transaction(item.TransactionId) is { } t
                        && decimal.TryParse(item.HistoricalPrice, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var price))
                        SetPrice(t, item.AssetId, price, null);
                }
                ledger.Touch();
                return Results.Ok();
            }
        });

        tx.MapPatch("/{transactionId:long}/ignore", async (Guid individualId, long transactionId, HttpRequest request) =>
        {
            var command = await ReadAsync<UpdateTransactionIgnoredCommand>(request);
            return Write(store, individualId, transactionId, t => t.Ignored = command.Ignored);
        });

        tx.MapPatch("/bulk-ignore", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<BulkUpdateTransactionIgnoredCommand>(request);
            return WriteMany(store, individualId, command.TransactionIds, command.TransactionsFilterQuery,
                command.TransactionsFilterQuery?.TransactionIdsToExclude, t => t.Ignored = command.Ignored, StatusCodes.Status200OK);
        });

        tx.MapPatch("/classification", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<ClassifyTransactionsCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                foreach (var item in command.Classifications ?? [])
                {
                    if (ledger.Transaction(item.TransactionId) is { } t)
                    {
                        t.Model.Classification = item.Classification ?? new ClassificationReference();
                        t.UpdatedAt = DateTimeOffset.UtcNow;
                    }
                }
                ledger.Touch();
                return Results.NoContent();
            }
        });

        tx.MapPatch("/bulk-classification", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<BulkClassifyTransactionsCommand>(request);
            return WriteMany(store, individualId, command.TransactionIds, command.TransactionsFilterQuery,
                command.TransactionsFilterQuery?.TransactionIdsToExclude,
                t => t.Model.Classification = new ClassificationReference { Identifier = command.Classification?.Identifier ?? 0 },
                StatusCodes.Status200OK);
        });

        tx.MapPatch("/{transactionId:long}/taxability-override", async (Guid individualId, long transactionId, HttpRequest request) =>
        {
            var command = await ReadAsync<UpdateTransactionTaxabilityCommand>(request);
            // No value keeps the override the transaction has.
            return Write(store, individualId, transactionId, t =>
            {
                if (command.IsTaxable is { } taxable)
                    t.Model.Metadata["is_forced_taxable"] = taxable ? "true" : "false";
            });
        });

        tx.MapDelete("/{transactionId:long}", (Guid individualId, long transactionId) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.Transaction(transactionId) is not { } t)
                    return NotFound("The transaction");
                ledger.Transactions.Remove(t);
                ledger.Notes.Remove(transactionId);
                ledger.Touch();
                return Results.NoContent();
            }
        });

        tx.MapPost("/bulk-delete-async", async (Guid individualId, HttpRequest request, HttpContext context, Realtime.RealtimeEvents events) =>
        {
            var command = await ReadAsync<DeleteTransactionsCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                var deleteAll = command.TransactionIds is not { Count: > 0 } && command.TransactionsFilterQuery == null;
                var ids = deleteAll
                    ? ledger.Transactions.Select(t => t.Id).ToHashSet()
                    : command.TransactionIds is { Count: > 0 }
                        ? command.TransactionIds.ToHashSet()
                        : LedgerQueries.Search(ledger, command.TransactionsFilterQuery, command.TransactionsFilterQuery?.TransactionIdsToExclude)
                            .Select(t => t.Id).ToHashSet();
                if (ledger.Transactions.RemoveAll(t => ids.Contains(t.Id)) == 0)
                    return Error(StatusCodes.Status404NotFound, "No transactions were found.");
                foreach (var id in ids)
                    ledger.Notes.Remove(id);
                ledger.Touch();
            }
            var operation = new LedgerUpdateOperation { OperationId = Guid.NewGuid(), IndividualId = individualId };
            LedgerEvents.Succeeded(events, UserOf(context, individualId), operation.OperationId, LedgerEvents.Deletions);
            return Json(operation, StatusCodes.Status202Accepted);
        });

        tx.MapPost("/merge", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<MergeTransactionsCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                var parts = (command.TransactionsIds ?? []).Select(ledger.Transaction).OfType<StoredTransaction>().ToList();
                if (parts.Count < 2)
                    return Error(StatusCodes.Status400BadRequest, "Choose at least two transactions to merge.");

                var id = store.NextTransactionId();
                var index = 0;
                var priceIndex = 0;
                var merged = new StoredTransaction
                {
                    Id = id,
                    AccountId = parts[0].AccountId,
                    Model = LedgerQueries.Complete(new Transaction
                    {
                        Id = id,
                        Classification = command.Classification ?? parts[0].Model.Classification,
                        Records = parts.SelectMany(p => p.Model.Records.Values).ToDictionary(_ => (index++).ToString(), r => r),
                        HistoricalPrices = parts.SelectMany(p => p.Model.HistoricalPrices.Values).ToDictionary(_ => (priceIndex++).ToString(), p => p),
                        Description = string.Join(" / ", parts.Select(p => p.Model.Description).Where(d => !string.IsNullOrEmpty(d))),
                        Metadata = new Dictionary<string, string>(),
                    }, parts[0].Timestamp),
                };
                merged.MergedFrom.AddRange(parts);
                ledger.Transactions.RemoveAll(parts.Contains);
                ledger.Transactions.Add(merged);
                ledger.Touch();
                return Json(id, StatusCodes.Status201Created);
            }
        });

        tx.MapPost("/unmerge", async (Guid individualId, HttpRequest request) =>
        {
            var command = await ReadAsync<UnmergeTransactionCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.Transaction(command.TransactionId) is not { MergedFrom.Count: > 0 } merged)
                    return NotFound("The merged transaction");
                ledger.Transactions.Remove(merged);
                ledger.Transactions.AddRange(merged.MergedFrom);
                ledger.Notes.Remove(merged.Id);
                ledger.Touch();
                return Results.NoContent();
            }
        });

        tx.MapPost("/{transactionId:long}/note", async (Guid individualId, long transactionId, HttpRequest request, HttpContext context) =>
        {
            var command = await ReadAsync<CreateTransactionNoteCommand>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (ledger.Transaction(transactionId) == null)
                    return NotFound("The transaction");
                var note = new TransactionNote
                {
                    Id = Guid.NewGuid(),
                    Body = command.Body,
                    AuthorName = command.AuthorName,
                    AuthorUserId = SignedInUserId(context.User),
                    DisplayInfo = command.DisplayInfo,
                    Created = DateTimeOffset.UtcNow,
                };
                if (!ledger.Notes.TryGetValue(transactionId, out var notes))
                    ledger.Notes[transactionId] = notes = [];
                notes.Add(note);
                ledger.Touch();
                return Json(note, StatusCodes.Status201Created);
            }
        });

        tx.MapPost("/notes/search", async (Guid individualId, HttpRequest request) =>
        {
            var query = await ReadAsync<GetTransactionNotesQuery>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
                return Json((query.TransactionIds ?? []).Select(id => new GetTransactionNotesResult
                {
                    TransactionId = id,
                    Notes = ledger.Notes.GetValueOrDefault(id)?.OrderBy(n => n.Created).ToList() ?? [],
                }).ToList());
        });

        tx.MapDelete("/{transactionId:long}/note/{noteId:guid}", (Guid individualId, long transactionId, Guid noteId) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                if (!(ledger.Notes.GetValueOrDefault(transactionId)?.RemoveAll(n => n.Id == noteId) > 0))
                    return NotFound("The note");
                ledger.Touch();
                return Results.NoContent();
            }
        });

        tx.MapGet("/warnings", (Guid individualId) => Read(store, individualId, ledger =>
        {
            var missingBasis = LedgerQueries.MissingBasis(ledger);
            return new WarningTransactionsResult
            {
                HistoricalPriceWarningItems = ledger.Ordered.Where(t => !t.Ignored)
                    .Select(t => new PriceWarningItem { TransactionId = t.Id, AssetIds = LedgerQueries.AssetsMissingPrice(t) })
                    .Where(w => w.AssetIds.Count > 0).ToList(),
                MissingCostBasisIds = missingBasis.Select(m => m.Transaction.Id).Distinct().ToList(),
                MissingCostBasisAssetIds = missingBasis.Select(m => m.AssetId).Distinct().ToList(),
                LedgerVersion = ledger.LedgerVersion,
            };
        }));

        tx.MapGet("/missing-prices-assets", (Guid individualId) => Read(store, individualId, ledger =>
            ledger.Ordered.Where(t => !t.Ignored)
                .SelectMany(t => LedgerQueries.AssetsMissingPrice(t).Select(asset => (asset, t)))
                .GroupBy(x => x.asset)
                .ToDictionary(g => g.Key, g => g.Select(x => new MissingAssetPriceInfo { TransactionId = x.t.Id, Timestamp = x.t.Timestamp }).ToList())));

        tx.MapGet("/missing-basis-warnings", (Guid individualId, string? assetId) => Read(store, individualId, ledger =>
        {
            var missing = LedgerQueries.MissingBasis(ledger).Where(m => assetId == null || m.AssetId == assetId).ToList();
            var first = missing.FirstOrDefault();
            var deposits = ledger.Transactions.Where(t => !t.Ignored && LedgerQueries.Kind(t).Deposit
                                                          && (assetId == null || t.Entries.Any(e => e.AssetId == assetId))).ToList();
            return new GetMissingBasisWarningsResult
            {
                DuplicateBlockchainAddressWarning = [],
                DuplicateDataWarnings = [],
                ImportLimitationWarnings = [],
                EmptyPlatformAccountWarnings = ledger.Accounts.Where(a => ledger.Transactions.All(t => t.AccountId != a.Dto.Id))
                    .Select(a => new EmptyPlatformAccountWarning { Severity = WarningSeverity.Warning, DisplayName = a.Dto.DisplayName, PlatformAccountId = a.Dto.Id })
                    .ToList(),
                UnmappedTransactionsWarnings = ledger.Accounts
                    .Where(a => ledger.Transactions.Any(t => t.AccountId == a.Dto.Id && !t.Ignored && t.Classification == LedgerQueries.Unclassified))
                    .Select(a => new UnmappedTransactionsWarning { Severity = WarningSeverity.Warning, DisplayName = a.Dto.DisplayName, PlatformAccountId = a.Dto.Id })
                    .ToList(),
                InflowMissingBasisWarning = first.Transaction is { } t
                    ? new InflowMissingBasisWarning
                    {
                        Severity = WarningSeverity.Error,
                        DisplayName = ledger.Account(t.AccountId)?.Dto.DisplayName,
                        TransactionId = t.Id,
                        TransactionTimestamp = t.Timestamp,
                        IsFirstTx = ledger.Ordered.FirstOrDefault() == t,
                        ImportDetailId = t.ImportDetailId,
                        PlatformAccountId = t.AccountId,
                        MaxAmountMissing = Ledger.Format(-LedgerQueries.RunningBalances(ledger).Values.Min(b => b.GetValueOrDefault(first.AssetId))),
                    }
                    : null,
                ReviewDepositsWarning = deposits.Count > 0
                    ? new ReviewDepositsWarning { Severity = WarningSeverity.Information, DisplayName = assetId, DepositTxCount = deposits.Count }
                    : null,
            };
        }));

        tx.MapGet("/export", (Guid individualId, bool? inUtcTime) =>
        {
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
                return Results.File(Encoding.UTF8.GetBytes(TransactionsCsv.Write(ledger.Ordered, inUtcTime ?? true)), "text/csv", "Transactions.csv");
        });

        // Balances.
        individual.MapPost("/balances/balance-report-entries", async (Guid individualId, HttpRequest request) =>
        {
            var query = await ReadAsync<GetAssetBalanceEntriesQuery>(request);
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                var balances = LedgerQueries.RunningBalances(ledger, query.PlatformAccountId);
                var ids = query.TransactionIds is { Count: > 0 }
                    ? query.TransactionIds
                    : ledger.Ordered.Where(t => t.Entries.Any(e => e.AssetId == query.AssetId)).Select(t => t.Id).ToList();
                return Json(new GetAssetBalanceEntriesResult
                {
                    Entries = ids.Where(balances.ContainsKey).ToDictionary(id => id.ToString(), id => new AssetBalanceReportEntry
                    {
                        TransactionId = id,
                        CalculatedBalance = Ledger.Format(balances[id].GetValueOrDefault(query.AssetId ?? "")),
                    }),
                });
            }
        });

        // Without an asset, over all assets.
        individual.MapGet("/balances/summary", (Guid individualId, string? assetId, Guid? platformAccountId) => Read(store, individualId, ledger =>
        {
            var entries = ledger.Transactions.Where(t => !t.Ignored).SelectMany(t => t.Entries).Where(e => assetId == null || e.AssetId == assetId).ToList();
            return new AssetBalanceSummary
            {
                GlobalBalance = Ledger.Format(entries.Sum(e => e.Amount)),
                PlatformAssetBalance = Ledger.Format(entries.Where(e => platformAccountId == null || e.AccountId == platformAccountId).Sum(e => e.Amount)),
            };
        }));

        individual.MapGet("/balances/warnings", (Guid individualId, string? assetId, Guid? platformAccountId) => Read(store, individualId, ledger =>
        {
            var negative = LedgerQueries.NegativeBalanceTransactions(ledger, assetId, platformAccountId);
            var first = ledger.Ordered.FirstOrDefault(t => negative.Contains(t.Id));
            return new GetAssetBalanceWarningsResult
            {
                NegativeBalanceWarning = first == null ? null : new NegativeBalanceWarning { TransactionId = first.Id },
            };
        }));

        individual.MapGet("/assets/{assetId}/min-source-balance", (Guid individualId, string assetId) => Read(store, individualId, ledger =>
        {
            var balances = LedgerQueries.RunningBalances(ledger).Values.Where(b => b.ContainsKey(assetId)).Select(b => b[assetId]).ToList();
            // The least balance the asset must have started with never to go below zero: the amount whose acquisition is missing.
            return new GetMinSourceAssetBalanceResult { MinValue = Ledger.Format(Math.Max(0, -(balances.Count > 0 ? balances.Min() : 0))) };
        }));

        individual.MapGet("/portfolio/market-value/time-series/{timePeriod}", (Guid individualId, string timePeriod) => Read(store, individualId, ledger =>
        {
            var period = ParseEnum<TimePeriod>(timePeriod) ?? TimePeriod.AllTime;
            var now = DateTimeOffset.UtcNow;
            DateTimeOffset? from = period switch
            {
                TimePeriod.OneDay => now.AddDays(-1),
                TimePeriod.OneWeek => now.AddDays(-7),
                TimePeriod.OneMonth => now.AddMonths(-1),
                TimePeriod.OneYear => now.AddYears(-1),
                _ => null,
            };
            // The value carried into the range at its start, the days inside it, and the value now.
            var values = MarketValues(ledger).ToList();
            var entries = values.Where(e => (from == null || e.Timestamp >= from) && e.Timestamp < now).ToList();
            if (from is { } start)
                entries.Insert(0, new MarketValueTimeSeriesEntryModel { Timestamp = start, MarketValue = values.LastOrDefault(e => e.Timestamp < start)?.MarketValue ?? Ledger.Format(0) });
            entries.Add(new MarketValueTimeSeriesEntryModel { Timestamp = now, MarketValue = values.LastOrDefault()?.MarketValue ?? Ledger.Format(0) });
            return new MarketValueTimeSeriesModel
            {
                CurrentLedgerVersion = ledger.Version,
                MarketValueDataLedgerVersion = ledger.Version,
                Entries = entries,
            };
        }));
    }

    /// <summary>
    /// The market value at the end of each day with transactions: every asset's balance times the
    /// last price the transactions carry for it up to that day (negative balances hold none, as in the holdings).
    /// </summary>
    private static IEnumerable<MarketValueTimeSeriesEntryModel> MarketValues(IndividualLedger ledger)
    {
        var balances = new Dictionary<string, decimal>();
        var prices = new Dictionary<string, decimal>();
        foreach (var day in ledger.Ordered.Where(t => !t.Ignored).GroupBy(t => t.Timestamp.UtcDateTime.Date))
        {
            foreach (var e in day.SelectMany(t => t.Entries))
            {
                balances[e.AssetId] = balances.GetValueOrDefault(e.AssetId) + e.Amount;
                if (e.Price is { } price)
                    prices[e.AssetId] = price;
            }
            yield return new MarketValueTimeSeriesEntryModel
            {
                Timestamp = new DateTimeOffset(day.Key.AddDays(1).AddTicks(-1), TimeSpan.Zero),
                MarketValue = Ledger.Format(balances.Sum(b => Math.Max(b.Value, 0) * prices.GetValueOrDefault(b.Key))),
            };
        }
    }

    private static void SetPrice(StoredTransaction t, string? assetId, decimal price, string? quoteAssetId)
    {
        if (string.IsNullOrEmpty(assetId))
            return;
        var key = t.Model.HistoricalPrices.FirstOrDefault(p => p.Value.AssetId == assetId).Key
                  ?? t.Model.HistoricalPrices.Count.ToString();
        t.Model.HistoricalPrices.TryGetValue(key, out var existing);
        t.Model.HistoricalPrices[key] = new PriceItem
        {
            AssetId = assetId,
            QuoteAssetId = quoteAssetId ?? existing?.QuoteAssetId ?? string.Empty,
            Price = Ledger.ToApiDecimal(price),
            Timestamp = Ledger.ToTimestamp(t.Timestamp),
            PriceSource = existing?.PriceSource,
        };
        t.UpdatedAt = DateTimeOffset.UtcNow;
    }

    private static IResult Read<T>(TransactionStore store, Guid individualId, Func<IndividualLedger, T> read)
    {
        var ledger = store.Get(individualId);
        lock (ledger.Lock)
            return Json(read(ledger));
    }

    /// <summary>Changes one transaction and answers with it.</summary>
    private static IResult Write(TransactionStore store, Guid individualId, long transactionId, Action<StoredTransaction> change)
    {
        var ledger = store.Get(individualId);
        lock (ledger.Lock)
        {
            if (ledger.Transaction(transactionId) is not { } t)
                return NotFound("The transaction");
            change(t);
            t.UpdatedAt = DateTimeOffset.UtcNow;
            ledger.Touch();
            return Json(t.Model);
        }
    }

    /// <summary>Changes the listed transactions, or else those the filter finds less the excluded ones.</summary>
    private static IResult WriteMany(TransactionStore store, Guid individualId, ICollection<long>? ids,
        UI.API.Clients.Abstractions.TransactionsService.ITransactionFiltersQuery? filter, ICollection<long>? exclude,
        Action<StoredTransaction> change, int statusCode)
    {
        var ledger = store.Get(individualId);
        lock (ledger.Lock)
        {
            var targets = ids is { Count: > 0 }
                ? ids.Select(ledger.Transaction).OfType<StoredTransaction>().ToList()
                : filter != null ? LedgerQueries.Search(ledger, filter, exclude) : [];
            foreach (var t in targets)
            {
                change(t);
                t.UpdatedAt = DateTimeOffset.UtcNow;
            }
            ledger.Touch();
            return Results.StatusCode(statusCode);
        }
    }
}
