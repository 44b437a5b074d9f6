/*
 * Answers a LoadTransactionDetailsActionRequest by fetching the transaction's capital gains from
 * the report service and its details from the transactions service in parallel. It then dispatches
 * LoadTransactionDetailsAction with models converted by the adapters. Each fetch swallows its own
 * failure and returns null, and a null result is replaced by an empty model, so one failed call
 * does not stop the load. HandleAsync converts API, cancellation and HTTP exceptions to
 * ApiException, runs the shared error handler and dispatches LoadTransactionDetailsRequestFailed.
 * Because both fetches catch everything, only exceptions raised outside them, such as from the
 * individual id lookup, can reach that path.
 */
using System.Linq;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionDetails;

public class LoadTransactionDetailsRequestEffect(
    IIndividualProvider individualProvider,
    IAdapter<TransactionCapitalGainsModel, TransactionCapitalGain> capitalGainsAdapter,
    IAdapter<WalletBalanceDetails, GetTransactionDetailsResponse> balanceDetailsAdapter,
    IAdapter<HistoricalValueDetails, GetTransactionDetailsResponse> historicalValueAdapter,
    ReportServiceClient client,
    TransactionsServiceClient txClient,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<LoadTransactionDetailsActionRequest>, IEffect
{
    public async Task HandleRequestAsync(
        LoadTransactionDetailsActionRequest action,
        IDispatcher dispatcher)
    {
        // Resolved once before either fetch starts, because both requests need it.
        var individualId = await individualProvider.GetIndividualId();

        var capitalGainsTask = GetCapitalGains(action.Transaction.Id, individualId);
        var transactionDetailsTask = GetTransactionDetails(action.Transaction.Id, individualId);

        // Because neither helper can fault, WhenAll always completes normally, and reading Result
        // afterwards does not block.
        await Task.WhenAll(capitalGainsTask, transactionDetailsTask);

        // If the details call failed, empty balances and empty historical values are used instead.
        var transactionBalanceDetails = transactionDetailsTask.Result is not null
            ? balanceDetailsAdapter.ToLocal(transactionDetailsTask.Result)
            : new WalletBalanceDetails();

        // The map is null when the details call failed or returned no map; ToDictionary throws on
        // a duplicate StashedTransactionId.
        var map = transactionDetailsTask.Result?.StashedTransactionPlatformAccountMap
            ?.ToDictionary(
                x => x.StashedTransactionId,
                x => x.PlatformAccountId);

        dispatcher.Dispatch(new LoadTransactionDetailsAction
        {
            Transaction = action.Transaction,
            CapitalGainsModel =
                capitalGainsTask.Result is not null
                    ? capitalGainsAdapter.ToLocal(capitalGainsTask.Result)
                    : new TransactionCapitalGainsModel(),
            WalletBalanceDetails = transactionBalanceDetails,
            HistoricalValueDetails =
                transactionDetailsTask.Result is not null
                    ? historicalValueAdapter.ToLocal(transactionDetailsTask.Result)
                    : new HistoricalValueDetails(),
            StashedTransactionPlatformAccountMap = map
        });
    }

    /// <summary>
    /// Any exception, including cancellation, becomes null, so a capital gains failure only empties
    /// that part of the loaded details.
    /// </summary>
    private async Task<TransactionCapitalGain?> GetCapitalGains(long transactionId, Guid individualId)
    {
        try
        {
            return await client
                .GetTransactionCapitalGainsAsync(individualId, transactionId);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Same pattern as GetCapitalGains: a failed details call becomes null instead of failing the
    /// whole load.
    /// </summary>
    private async Task<GetTransactionDetailsResponse?> GetTransactionDetails(long transactionId, Guid individualId)
    {
        try
        {
            return await txClient
                .GetTransactionDetailAsync(individualId, transactionId);
        }
        catch
        {
            return null;
        }
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        LoadTransactionDetailsActionRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadTransactionDetailsRequestFailed
        {
            TransactionId = action.Transaction.Id
        });

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadTransactionDetailsActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (LoadTransactionDetailsActionRequest)action;
        ApiException apiException;

        try
        {
            await HandleRequestAsync(request, dispatcher);
            return;
        }
        catch (ApiException ex)
        {
            apiException = ex;
        }
        catch (TaskCanceledException ex)
        {
            // A timeout-caused cancellation maps to 408, and any other cancellation to 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            apiException = new ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            // HTTP transport failures have no response status, so they are reported as 500.
            apiException = new ApiException(ex.Message, 500, ex);
        }

        // OnError dispatches the failure action whatever the error handler reports.
        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(apiException, false);
        await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
    }
}
