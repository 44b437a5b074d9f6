using DorvoVan.Stubs.Backend.Api.Platforms;
using DorvoVan.Stubs.Backend.Api.Transactions;
using DorvoVan.Stubs.Backend.Bff;
using DorvoVan.Stubs.Backend.Realtime;
using DorvoVan.UI.API.Clients.BlockchainImporterService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Importers;

/// <summary>
/// Stand-in for the blockchain importer (blockchain-classifier/): there is no chain to read, so an
/// import stores the transactions its request carries (a "transactions" array), or none. Address
/// labels name the signed-in individual's own wallets; other addresses are unknown (404).
/// </summary>
public class BlockchainImporterEndpoints : IApiStandIn
{
    public void Map(RouteGroupBuilder api)
    {
        var store = TransactionStore.For(((IEndpointRouteBuilder)api).ServiceProvider);
        var service = api.MapGroup("/blockchain-classifier");

        IndividualGroup(service, "").MapPost("/import/{importTokenId:guid}/blockchain", async (Guid individualId, Guid importTokenId,
            HttpRequest request, HttpContext context, RealtimeEvents events) =>
        {
            var carried = await ApiImporterEndpoints.CarriedTransactions(request);
            if (carried == null)
                return Error(StatusCodes.Status400BadRequest, "The transactions in the request cannot be read.");
            return ImportRunner.Start(store, events, context, individualId, importTokenId, (nextId, _) => ApiImporterEndpoints.Number(carried, nextId));
        });

        service.MapGet("/labels/blockchain/{blockchain}/address/{address}", (string blockchain, string address, HttpContext context) =>
        {
            if (context.User.GetIndividualId() is not { } individualId)
                return NotFound("The address label");
            var ledger = store.Get(individualId);
            lock (ledger.Lock)
            {
                var account = AccountsEndpoints.WalletAccounts(ledger, address).FirstOrDefault();
                return account == null
                    ? NotFound("The address label")
                    : Json(new AddressLabel
                    {
                        Id = account.Dto.Id,
                        BlockchainId = ParseEnum<UI.API.Clients.BlockchainImporterService.Blockchain>(blockchain) ?? default,
                        Address = address,
                        Name = account.Dto.DisplayName,
                        PlatformId = PlatformsServiceStandIn.ApiPlatform<SupportedPlatform>(account.Dto.PlatformId),
                    });
            }
        });
    }
}
