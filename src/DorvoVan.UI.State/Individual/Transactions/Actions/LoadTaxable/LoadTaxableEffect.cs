/*
 * Answers a LoadTaxableRequestAction by asking the report service whether one transaction is
 * taxable, then dispatching LoadTaxableAction with the answer keyed by the transaction id. The
 * request reads the individual id, time zone and fiat currency from the current IndividualState
 * when the action is handled. The transaction is first converted to the remote model by the
 * adapter. HandleAsync turns API, cancellation and HTTP failures into one ApiException, passes it
 * to the shared error handler, and then dispatches LoadTaxableRequestFailedAction for the same
 * transaction id.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;

using TransactionModel = DorvoVan.UI.API.Clients.ReportService.TransactionModel;

public class LoadTaxableEffect(
    IState<IndividualState> individualState,
    ReportServiceClient client,
    IAdapter<Transaction, TransactionModel> adapter,
    IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<LoadTaxableRequestAction>, IEffect
{
    public async Task HandleRequestAsync(
        LoadTaxableRequestAction action,
        IDispatcher dispatcher)
    {
        var origTx = adapter.ToRemote(action.Transaction);
        var tz = individualState.Value.TimeZone.Value;
        // The state's fiat value is cast directly to the API's SupportedFiat, so the two must have
        // matching underlying values.
        SupportedFiat homeCurrency = (SupportedFiat)individualState.Value.FiatCurrency.Value;
        var query = new GetTransactionTaxableQuery
        {
            HomeCurrency = homeCurrency,
            TimeZoneId = tz,
            Transaction = origTx
        };
        var taxable = await client.GetTaxableAsync(individualState.Value.IndividualId, query);
        dispatcher.Dispatch(new LoadTaxableAction
        {
            TransactionId = action.Transaction.Id,
            Taxable = taxable
        });
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        LoadTaxableRequestAction action,
        IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadTaxableRequestFailedAction
        {
            TransactionId = action.Transaction.Id,
        });

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LoadTaxableRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (LoadTaxableRequestAction)action;
        ApiException apiException;

        try
        {
            await HandleRequestAsync(request, dispatcher);
            // Returning here skips the error path; exceptions other than the three caught types
            // propagate unchanged.
            return;
        }
        catch (ApiException ex)
        {
            apiException = ex;
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a TimeoutException is reported as 408, and any other
            // cancellation as 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            apiException = new ApiException(ex.Message, statusCode, ex);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures carry no status code of their own, so they are treated as 500.
            apiException = new ApiException(ex.Message, 500, ex);
        }

        var wasErrorCodeHandled = await apiRequestErrorHandler.TryHandleError(apiException, false);
        // The failure action is dispatched whether or not the error handler handled the code.
        await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
    }
}
