// Stand-in for the file importer (transaction-importers-file/). It reads a plain CSV, one
// transaction a row, with these columns (see TransactionsCsv for the details of each):
//
//   date,type,asset,amount,price,fee,description
//
// e.g.
//   date,type,asset,amount,price,fee,description
//   2024-01-05T10:00:00Z,buy,BTC,0.5,42000,0.001,First purchase
//   2024-03-01T09:30:00Z,sell,BTC,0.2,61000,,Took profit
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.Stubs.Backend.Realtime;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Importers;

public class FileImporterEndpoints : IApiStandIn
{
    public void Map(RouteGroupBuilder api)
    {
        var store = TransactionStore.For(((IEndpointRouteBuilder)api).ServiceProvider);

        api.MapPost("/transaction-importers-file/individuals/{individualId:guid}/import/{importTokenId:guid}/file",
            async (Guid individualId, Guid importTokenId, HttpRequest request, HttpContext context, RealtimeEvents events) =>
            {
                if (!MayAccess(context, individualId))
                    return Error(StatusCodes.Status403Forbidden, "You have no access to this individual.");
                if (!request.HasFormContentType)
                    return Error(StatusCodes.Status400BadRequest, "Send the file as multipart form data.");

                var form = await request.ReadFormAsync();
                if (form.Files.GetFile("file") is not { } file)
                    return Error(StatusCodes.Status400BadRequest, "No file was sent.");
                string text;
                using (var reader = new StreamReader(file.OpenReadStream()))
                    text = await reader.ReadToEndAsync();
                var timeZone = FindTimeZone(form["timeZone"].ToString());

                return ImportRunner.Start(store, events, context, individualId, importTokenId, (nextId, importDetailId) =>
                    TransactionsCsv.Read(text, timeZone).Select(row => TransactionsCsv.ToTransaction(nextId(), row, importDetailId)).ToList());
            }).DisableAntiforgery();
    }

    private static TimeZoneInfo FindTimeZone(string id) =>
        !string.IsNullOrEmpty(id) && TimeZoneInfo.TryFindSystemTimeZoneById(id, out var zone) ? zone : TimeZoneInfo.Utc;
}
