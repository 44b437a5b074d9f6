/*
 * Fetches balance report entries for one asset and a set of transactions, then dispatches them as
 * LoadBalancesAction. It resolves the individual id, queries the transactions service, converts
 * each key to a long transaction id and each value to the local model. IEffect routes only
 * LoadBalancesRequest here. API, cancellation and HTTP failures become ApiException values that go
 * to the shared error handler and then to OnError; other exception types propagate unchanged.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using System.Collections.Immutable;
using System.Net.Http;
using Fluxor;
using AssetBalanceReportEntry = DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models.AssetBalanceReportEntry;
using ApiAssetBalanceReportEntry = DorvoVan.UI.API.Clients.TransactionsService.AssetBalanceReportEntry;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalances;

    public class LoadBalancesEffect(
        TransactionsServiceClient txClient,
        IIndividualProvider individualProvider,
        IAdapter<AssetBalanceReportEntry, ApiAssetBalanceReportEntry> adapter,
        IApiRequestErrorHandler apiRequestErrorHandler
    ) : IApiEffect<LoadBalancesRequest>, IEffect
    {
        private readonly TransactionsServiceClient _txClient = txClient;
        private readonly IIndividualProvider _individualProvider = individualProvider;
        private readonly IAdapter<AssetBalanceReportEntry, ApiAssetBalanceReportEntry> _adapter = adapter;
        private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

        public async Task HandleRequestAsync(LoadBalancesRequest action, IDispatcher dispatcher)
        {
            var individualId = await _individualProvider.GetIndividualId();

            var result = await _txClient.GetAssetBalanceReportEntriesAsync(
                individualId,
                new GetAssetBalanceEntriesQuery
                {
                    AssetId = action.AssetId,
                    TransactionIds = [.. action.TransactionIds],
                    PlatformAccountId = action.PlatformAccountId ?? null
                }
            );

            var entries = result.Entries.ToImmutableDictionary(
                kv => Convert.ToInt64(kv.Key),
                kv => _adapter.ToLocal(kv.Value)
            );

            // Dispatch happens only after the whole result is converted, so a conversion failure
            // leaves nothing partly merged.
            dispatcher.Dispatch(
                new LoadBalancesAction(entries)
            );
        }

        bool IEffect.ShouldReactToAction(object action) => action is LoadBalancesRequest;

        async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
        {
            try
            {
                await HandleRequestAsync((LoadBalancesRequest)action, dispatcher);
            }
            catch (ApiException ex)
            {
                await HandleApiErrorAsync(ex, (LoadBalancesRequest)action, dispatcher);
            }
            catch (TaskCanceledException ex)
            {
                // A TimeoutException inside the cancellation maps to 408; other cancellations map
                // to 499.
                var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
                await HandleApiErrorAsync(new ApiException(ex.Message, statusCode, ex), (LoadBalancesRequest)action, dispatcher);
            }
            catch (HttpRequestException ex)
            {
                // HTTP transport failures are reported as 500.
                await HandleApiErrorAsync(new ApiException(ex.Message, 500, ex), (LoadBalancesRequest)action, dispatcher);
            }
        }

        private async Task HandleApiErrorAsync(ApiException exception, LoadBalancesRequest action, IDispatcher dispatcher)
        {
            // The handled flag from the shared handler is forwarded to OnError together with the
            // original exception.
            var handled = await _apiRequestErrorHandler.TryHandleError(exception, false);
            await ((IApiEffect<LoadBalancesRequest>)this).OnError(exception, handled, action, dispatcher);
        }
    }
