/*
 * Saves user-entered historical prices for one transaction. HandleRequestAsync parses each price
 * with the individual's culture and sends an update in the individual's fiat currency. It then
 * sets Result to true and dispatches SetMissingHistoricalPriceAction. API, cancellation and HTTP
 * failures become ApiException and pass through the error handler to OnError, which dispatches the
 * failed action and sets Result to false. The request, success and failure reducers move
 * MissingHistoricalPriceSaving between Loading and Loaded.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Globalization;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetMissingHistoricalPrice;

public class SetMissingHistoricalPriceEffect : IApiEffect<SetMissingHistoricalPriceRequestAction>
{

    private readonly IState<IndividualState> _individualState;

    private readonly TransactionsServiceClient _client;
    
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(SetMissingHistoricalPriceRequestAction action, IDispatcher dispatcher)
    {
        var cultureInfo = _individualState.Value.CultureInfo;
        
        // The culture decides the decimal and group separators: under de-DE, "1.234,5" parses as
        // 1234.5, and NumberStyles.Any also accepts a currency symbol and a sign. A price that
        // fails to parse throws FormatException before any request is sent, and that exception
        // reaches the final catch in HandleAsync.
        var parameters =
            new UpdateTransactionCommand
            {
                HistoricalCurrency = (SupportedFiat)_individualState.Value.FiatCurrency.Value,
                HistoricalPrices = action.HistoricalPrices
                    .Select(h =>
                        new PriceItemModel
                        {
                            AssetId = h.assetId,
                            HistoricalPrice = double.Parse(h.historicalPrice, NumberStyles.Any, cultureInfo),
                        }).ToList(),
            };
        
        await _client.UpdateTransactionAsync(_individualState.Value.IndividualId, action.TransactionId, parameters);
        
        // Result becomes true only after the update call returns without throwing.
        action.Result.TrySetResult(true);
        
        dispatcher.Dispatch(new SetMissingHistoricalPriceAction());
    }

    /// <summary>
    /// Uses TrySetResult, so a Result that is already complete is left as it is.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, SetMissingHistoricalPriceRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new SetMissingHistoricalPriceRequestFailedAction());
        action.Result.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    public SetMissingHistoricalPriceEffect(
        IState<IndividualState> individualState,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualState = individualState;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is SetMissingHistoricalPriceRequestAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SetMissingHistoricalPriceRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            bool handled = await _apiRequestErrorHandler.TryHandleError(ex);
            await OnError(ex, handled, (SetMissingHistoricalPriceRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // Same mapping as the review load effect: a timeout gives 408, any other cancellation
            // 499, and an HttpRequestException 500.
            bool isTimeout = ex.InnerException is TimeoutException;
            var apiException = new ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            bool handled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, handled, (SetMissingHistoricalPriceRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex) // Fallback for potential cases where HttpClientFactory is not used.
        {
            var apiException = new ApiException(ex.Message, 500, ex);
            bool handled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await OnError(apiException, handled, (SetMissingHistoricalPriceRequestAction)action, dispatcher);
        }

        catch (Exception ex) // Ensures that the promise is not waiting for ever on a result that will never come.
        {
            ((SetMissingHistoricalPriceRequestAction)action).Result?.TrySetException(ex);
            // Result is faulted before rethrowing, so awaiting callers are released even for
            // unexpected errors such as a FormatException.
            throw;
        }
    }
}
