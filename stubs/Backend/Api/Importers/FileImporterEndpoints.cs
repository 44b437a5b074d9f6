// Stand-in for the file importer (transaction-importers-file/). It reads a plain CSV, one
// transaction a row, with these columns (see TransactionsCsv for the details of each):
//
//   date,type,asset,amount,price,fee,description
//
// e.g.
//   date,type,asset,amount,price,fee,description
//   2024-01-05T10:00:00Z,buy,BTC,0.5,42000,0.001,First purchase
//   2024-03-01T09:30:00Z,sell,BTC,0.2,61000,,Took profit
//
// A file already imported into the account (same content, import still in the history) makes
// the import wait for the user's answer to a DuplicateFile feature before it goes on.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateFile;
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.Stubs.Backend.Realtime;
using DorvoVan.UI.API.Clients.TransactionsService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Importers;

public class FileImporterEndpoints : IApiStandIn
{
    public void Map(RouteGroupBuilder api)
    {
        var store = TransactionStore.For(((IEndpointRouteBuilder)api).ServiceProvider);

        IndividualGroup(api, "/transaction-importers-file").MapPost("/import/{importTokenId:guid}/file",
            async (Guid individualId, Guid importTokenId, HttpRequest request, HttpContext context, RealtimeEvents events) =>
            {
                if (!request.HasFormContentType)
                    return Error(StatusCodes.Status400BadRequest, "Send the file as multipart form data.");

                var form = await request.ReadFormAsync();
                if (form.Files.GetFile("file") is not { } file)
                    return Error(StatusCodes.Status400BadRequest, "No file was sent.");
                string text;
                using (var reader = new StreamReader(file.OpenReadStream()))
                    text = await reader.ReadToEndAsync();
                var timeZone = FindTimeZone(form["timeZone"].ToString());

                // The same file imported into the account before (and still in its history) is
                // imported again only once the user confirms it.
                var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
                var ledger = store.Get(individualId);
                Guid? accountId;
                ImportFeature? question = null;
                lock (ledger.Lock)
                {
                    accountId = ledger.ImportTokens.FirstOrDefault(t => t.Id == importTokenId)?.PlatformAccountId;
                    if (accountId != null && _imported.TryGetValue((individualId, accountId.Value, hash), out var earlier)
                                          && ledger.ImportDetails.Any(d => d.Id == earlier))
                        question = new ImportFeature
                        {
                            Id = Guid.NewGuid(),
                            FeatureType = ImportFeatureType.DuplicateFile,
                            ContextPayload = JsonSerializer.Serialize(new Context { FileName = file.FileName }),
                            Version = 1,
                            Created = DateTimeOffset.UtcNow,
                            Updated = DateTimeOffset.UtcNow,
                        };
                }

                return ImportRunner.Start(store, events, context, individualId, importTokenId, (nextId, importDetailId) =>
                {
                    var transactions = TransactionsCsv.Read(text, timeZone).Select(row => TransactionsCsv.ToTransaction(nextId(), row, importDetailId)).ToList();
                    if (accountId != null)
                        _imported[(individualId, accountId.Value, hash)] = Guid.Parse(importDetailId);
                    return transactions;
                }, question);
            }).DisableAntiforgery();
    }

    /// <summary>The import (detail id) each file, by content, went into, per individual and account.</summary>
    private readonly ConcurrentDictionary<(Guid Individual, Guid Account, string Hash), Guid> _imported = new();

    private static TimeZoneInfo FindTimeZone(string id) =>
        !string.IsNullOrEmpty(id) && TimeZoneInfo.TryFindSystemTimeZoneById(id, out var zone) ? zone : TimeZoneInfo.Utc;
}
