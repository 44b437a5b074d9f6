/*
 * Sets whether a transaction counts as taxable through the transactions service. When the
 * transaction carries the is_forced_taxable metadata key, the report service is consulted first.
 * UpdateTaxableRequest carries the transaction and the wanted flag, and its Result completes with
 * true or false. UpdateTaxableFailed is dispatched when a mapped failure reaches OnError.
 * HandleAsync wraps HandleRequestAsync and routes API, cancellation and HTTP errors through the
 * error handler into OnError, while any other exception faults Result and is rethrown. Time zone,
 * fiat currency and individual id for the report query are read from the loaded IndividualState.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;
using SupportedFiat = DorvoVan.UI.API.Clients.ReportService.SupportedFiat;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.UpdateTaxability;

using TransactionModel = DorvoVan.UI.API.Clients.ReportService.TransactionModel;

public record UpdateTaxableRequest(Transaction Transaction, bool Taxable)
    : IActionResult<bool>
{
    /// <summary>
    /// A get-only property initialised per instance, so each request carries its own completion
    /// source for the caller to await.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; } = new();
}

public record UpdateTaxableSucceeded;

public record UpdateTaxableFailed;

public class UpdateTaxableEffect(
    ReportServiceClient reportServiceClient,
    TransactionsServiceClient txServiceClient,
    IIndividualProvider individualProvider,
    IStateLoader<IndividualState> individualState,
    IAdapter<Transaction, TransactionModel> adapter,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<UpdateTaxableRequest>
{
    private readonly ReportServiceClient _reportServiceClient = reportServiceClient;
    private readonly TransactionsServiceClient _txServiceClient = txServiceClient;
    private readonly IIndividualProvider _individualProvider = individualProvider;
    private readonly IStateLoader<IndividualState> _individualState = individualState;
    private readonly IAdapter<Transaction, TransactionModel> _adapter = adapter;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(UpdateTaxableRequest action, IDispatcher dispatcher)
    {
        var individualId = await _individualProvider.GetIndividualId();

        // If the Transaction is transfer-forced, based on-chain state, then skip any
        // setting of taxable status.
        bool? isTaxable = action.Taxable;
        // Only the presence of the key is checked, never its value.
        if (action.Transaction.Metadata.ContainsKey("is_forced_taxable"))
        {
            // But first determine whether the request aligns with current transaction state
            var txModel =  _adapter.ToRemote(action.Transaction);
            // The remote copy's metadata is replaced with an empty dictionary, so none of the
            // local metadata, the forced flag included, is sent in the query.
            txModel.Metadata = new System.Collections.Generic.Dictionary<string, string>();
            var tz = _individualState.Value.TimeZone.Value;
            // Casting between two enum types converts by underlying numeric value, so the state's
            // currency enum and SupportedFiat must use the same numbers.
            var fiat = (SupportedFiat)_individualState.Value.FiatCurrency.Value;
            var query = new GetTransactionTaxableQuery
            {
                HomeCurrency = fiat,
                TimeZoneId = tz,
                Transaction = txModel
            };

            // Get the calculated taxable status
            var txTaxabilityStatus = await _reportServiceClient.GetTaxableAsync(
                individualId: _individualState.Value.IndividualId,
                getTransactionTaxable: query);
            // For example, if Taxable is true and the service computes true, null is sent. If the
            // service computes false, true is sent as an explicit value.
            if (txTaxabilityStatus == isTaxable)
                isTaxable = null; // preserve the forced taxable status on the transaction.
        }

        // Runs for every request. For a transaction without the key, isTaxable is still the
        // requested bool here.
        await _txServiceClient.UpdateTransactionTaxabilityAsync(
            individualId: individualId,
            transactionId: action.Transaction.Id,
            body: new UpdateTransactionTaxabilityCommand
            {
                IsTaxable = isTaxable
            }
        );

        // Reached only after the update call returns without throwing, so true means the service
        // accepted the change.
        action.Result.SetResult(true);   // Also notify the caller
    }

    /// <summary>
    /// wasErrorCodeHandled is not read here, so observers and the caller are notified the same way
    /// whether or not the handler dealt with the error.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, UpdateTaxableRequest action,
        IDispatcher dispatcher)
    {
        // Notify any observers
        dispatcher.Dispatch(new UpdateTaxableFailed());

        // Notify the caller
        action.Result?.SetResult(false);

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is UpdateTaxableRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((UpdateTaxableRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled =
                await _apiRequestErrorHandler.TryHandleError(ex, false);
            await (this as IApiEffect<UpdateTaxableRequest>).OnError(ex,
                wasErrorCodeHandled, (UpdateTaxableRequest)action, dispatcher);
        }
        catch (TaskCanceledException exception)
        {
            // Timeout produces a TaskCanceledException with a TimeoutException as the
            // inner exception. Unfortunate, but we're currently operating outside of the
            // http pipeline.
            var wasTimeout = exception.InnerException is TimeoutException;
            // A timeout shows up as an inner TimeoutException and becomes 408; any other
            // cancellation becomes 499.
            var ex = new ApiException(exception.Message, wasTimeout ? 408 : 499, exception);

            var wasErrorCodeHandled =
                await _apiRequestErrorHandler.TryHandleError(ex, false);
            await (this as IApiEffect<UpdateTaxableRequest>).OnError(ex,
                wasErrorCodeHandled, (UpdateTaxableRequest)action, dispatcher);
        }
        catch (HttpRequestException exception)
        {
            // A transport failure without a response is reported as 500 so that it follows the
            // same handler and OnError path.
            var ex = new ApiException(exception.Message, 500, exception);
            var wasErrorCodeHandled =
                await _apiRequestErrorHandler.TryHandleError(ex, false);
            await (this as IApiEffect<UpdateTaxableRequest>).OnError(ex,
                wasErrorCodeHandled, (UpdateTaxableRequest)action, dispatcher);
        }
        catch (Exception ex)
        {
            ((UpdateTaxableRequest)action).Result?.TrySetException(ex);
            // Rethrown after faulting Result, so both the caller and Fluxor see the unexpected
            // error.
            throw;
        }
    }
}
