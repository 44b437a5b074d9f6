/*
 * Fluxor effect that reacts to a capital gains breakdown request. It awaits the current individual
 * id, sends the adapted transaction to the report service and converts each returned map back to
 * local models. It then dispatches them as a LoadCapitalGainsBreakdownAction. API, cancellation
 * and HTTP failures are each normalised to an ApiException, passed to the shared error handler and
 * then routed to OnError, which dispatches a failure action keyed by the transaction id. For those
 * exception types, every request ends in either a success action or a failure action.
 */
using DorvoVan.UI.API.Clients;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Collections.Immutable;
using System.Net;
using System.Net.Http;
using AssetValue = DorvoVan.UI.State.Features.Individual.Transactions.Models.AssetValue;
using AppliedFee = DorvoVan.UI.State.Features.Individual.Transactions.Models.AppliedFee;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadCapitalGainsBreakdown;

using TransactionModel = DorvoVan.UI.API.Clients.ReportService.TransactionModel;

public class LoadCapitalGainsBreakdownEffect(
    IIndividualProvider individualProvider,
    ReportServiceClient client,
    IAdapter<AssetValue, DorvoVan.UI.API.Clients.ReportService.AssetValue> assetValueAdapter,
    IAdapter<AppliedFee, API.Clients.ReportService.AppliedFee> appliedFeeAdapter,
    IAdapter<Transaction, TransactionModel> adapter,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<LoadCapitalGainsBreakdownRequest>
{
    /// <summary>
    /// The service call receives both the transaction id and the whole transaction, converted to
    /// the report service TransactionModel through the adapter.
    /// </summary>
    public async Task HandleRequestAsync(
        LoadCapitalGainsBreakdownRequest action,
        IDispatcher dispatcher)
    {
        var individualId = await individualProvider.GetIndividualId();
        var capitalGainsBreakdownResult = await client.GetCapitalGainBreakdownAsync(individualId, action.TransactionId,
            new GetTransactionCapitalGainsBreakdownQuery
            {
                Transaction = adapter.ToRemote(action.Transaction)
            });

        // Each map keeps the server's keys, and each value passes through the asset value adapter.
        // Fee entries are lists, so every fee is converted one by one into an immutable list.
        dispatcher.Dispatch(new LoadCapitalGainsBreakdownAction
        {
            TransactionId = action.TransactionId,
            BasisValues = capitalGainsBreakdownResult.BasisValues
                .ToImmutableDictionary(o => o.Key,
                    o => assetValueAdapter.ToLocal(o.Value)),
            ReceivedBasisValues = capitalGainsBreakdownResult.ReceivedBasisValues
                .ToImmutableDictionary(o => o.Key,
                    o => assetValueAdapter.ToLocal(o.Value)),
            MarketValues = capitalGainsBreakdownResult.MarketValues
                .ToImmutableDictionary(o => o.Key,
                    o => assetValueAdapter.ToLocal(o.Value)),
            ProceedValues = capitalGainsBreakdownResult.ProceedValues
                .ToImmutableDictionary(o => o.Key,
                    o => assetValueAdapter.ToLocal(o.Value)),
            AppliedFeeValues = capitalGainsBreakdownResult.AppliedFeeValues
                .ToImmutableDictionary(o => o.Key,
                    o => o.Value.Select(x => appliedFeeAdapter.ToLocal(x)).ToImmutableList()),
            WashDisallowanceValues = capitalGainsBreakdownResult.WashDisallowanceValues
                .ToImmutableDictionary(o => o.Key,
                    o => assetValueAdapter.ToLocal(o.Value)),
        });
    }

    /// <summary>
    /// Dispatches the failure action whatever the error handler returned, so the transaction's
    /// breakdown entry always leaves the Loading state.
    /// </summary>
    public ValueTask OnError(ApiException ex,
        bool wasErrorCodeHandled,
        LoadCapitalGainsBreakdownRequest action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadCapitalGainsBreakdownRequestFailed(action.TransactionId));
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Fluxor checks this before calling HandleAsync, so only LoadCapitalGainsBreakdownRequest
    /// instances arrive there and the casts below hold.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
        => action is LoadCapitalGainsBreakdownRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadCapitalGainsBreakdownRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasHandled = await apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasHandled, (LoadCapitalGainsBreakdownRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceledException)
        {
            // An HttpClient timeout surfaces as a TaskCanceledException that wraps a
            // TimeoutException. That case maps to 408 (RequestTimeout), and any other cancellation
            // maps to 499.
            var isTimeout = canceledException.InnerException is TimeoutException;
            var apiException = new ApiException(
                canceledException.Message,
                isTimeout
                    ? (int)HttpStatusCode.RequestTimeout
                    : 499,
                canceledException);

            var wasHandled = await apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException, wasHandled, (LoadCapitalGainsBreakdownRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            // Request failures are always wrapped with status 500, whatever caused them, so the
            // handler and OnError see one exception type.
            var apiException =
                new ApiException(requestException.Message, 500, requestException);

            var wasHandled = await apiRequestErrorHandler.TryHandleError(apiException, false);
            await OnError(apiException,
                wasHandled,
                (LoadCapitalGainsBreakdownRequest)action,
                dispatcher);
        }
    }
}
