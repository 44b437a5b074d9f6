/*
 * Loads balance report transactions through the shared virtual-scroll base. It resolves the
 * individual id, hands the base a reader for AssetBalanceReportState, and then completes the
 * request's Result. IEffect routes only this request type here and wraps each run. API,
 * cancellation and HTTP failures are turned into ApiException values with a status code, passed to
 * the shared error handler, then to OnError. Any other exception faults Result and is rethrown.
 */
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsVirtualScroll;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;

public class LoadBalanceReportTransactionsEffect(
        IState<AssetBalanceReportState> assetBalanceReportState,
        IIndividualProvider individualProvider,
        IAdapter<Transaction, TxResult> transactionAdapter,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler
    ) : LoadTransactionsVirtualScrollEffect, IApiEffect<LoadBalanceReportTransactionsActionRequest>, IEffect
    {
        private readonly IState<AssetBalanceReportState> _assetBalanceReportState = assetBalanceReportState;
        private readonly IIndividualProvider _individualProvider = individualProvider;
        private readonly IAdapter<Transaction, TxResult> _transactionAdapter = transactionAdapter;
        private readonly TransactionsServiceClient _client = client;
        private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

        public async Task HandleRequestAsync(LoadBalanceReportTransactionsActionRequest action, IDispatcher dispatcher)
        {
            var individualId = await _individualProvider.GetIndividualId();

            // The state is passed as a lambda, so the base reads AssetBalanceReportState.Value
            // whenever it calls it rather than a value captured now.
            await LoadTransactions<LoadBalanceReportTransactionsAction>(action, () => _assetBalanceReportState.Value, individualId, _transactionAdapter, dispatcher, _client);
            // Reached only when loading returned without throwing; failures skip this and go to
            // the catch blocks in IEffect.HandleAsync.
            action.Result.SetResult();
        }

        bool IEffect.ShouldReactToAction(object action) => action is LoadBalanceReportTransactionsActionRequest;

        async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
        {
            try
            {
                await HandleRequestAsync((LoadBalanceReportTransactionsActionRequest)action, dispatcher);
            }
            catch (ApiException ex)
            {
                await HandleApiErrorAsync(ex, (LoadBalanceReportTransactionsActionRequest)action, dispatcher);
            }
            catch (TaskCanceledException ex)
            {
                // A cancellation caused by a TimeoutException is reported as 408; any other
                // cancellation is reported as 499.
                var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
                await HandleApiErrorAsync(new ApiException(ex.Message, statusCode, ex), (LoadBalanceReportTransactionsActionRequest)action, dispatcher);
            }
            catch (HttpRequestException ex)
            {
                // Transport failures carry no status of their own, so they are reported as 500.
                await HandleApiErrorAsync(new ApiException(ex.Message, 500, ex), (LoadBalanceReportTransactionsActionRequest)action, dispatcher);
            }
            catch (Exception ex)
            {
                ((LoadBalanceReportTransactionsActionRequest)action).Result?.TrySetException(ex);
                // Result is null-checked here, so a request without one still rethrows; the bare
                // throw keeps the original stack trace.
                throw;
            }
        }

        private async Task HandleApiErrorAsync(ApiException exception, LoadBalanceReportTransactionsActionRequest action, IDispatcher dispatcher)
        {
            // The handler's handled flag and the exception are both forwarded, so OnError runs
            // whether or not the handler dealt with the error.
            var handled = await _apiRequestErrorHandler.TryHandleError(exception, false);
            await ((IApiEffect<LoadBalanceReportTransactionsActionRequest>)this).OnError(exception, handled, action, dispatcher);
        }
    }
