/*
 * Fluxor effect that sends a create-transaction command to the transactions service for the
 * current individual and account, then completes the action's TaskCompletionSource with a success
 * flag and a user-facing message. Dispatch enters through the explicit IEffect members, which cast
 * the action and hand it to HandleRequestAsync. API, cancellation and HTTP failures are each
 * turned into an ApiException, given to the shared error handler, and then to OnError, which
 * completes the same source with a failure message. Messages say "Position" or "Transaction"
 * depending on the transaction's classification identifier.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Net.Http;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.CreateTransaction
{
    public class CreateTransactionEffect : IApiEffect<CreateTransactionRequestAction>
    {
        private readonly IIndividualProvider _individualProvider;
        private readonly TransactionsServiceClient _client;

        private IApiRequestErrorHandler _apiRequestErrorHandler;

        /// <summary>
        /// The success result is set only after the service call returns; if that call throws,
        /// control moves to the catch blocks in HandleAsync and this TrySetResult is skipped.
        /// </summary>
        public async Task HandleRequestAsync(CreateTransactionRequestAction action, IDispatcher dispatcher)
        {
            var createTransaction = new CreateTransactionCommand
            {
                Transaction = action.Transaction
            };

            var individualId = await _individualProvider.GetIndividualId();
            var transactionType = GetTransactionType(action.Transaction.Classification.Identifier);
            // A manual-position classification yields "Position added."; any other identifier
            // yields "Transaction added.".
            var result = transactionType + " added.";

            await _client.CreateTransactionAsync(individualId, action.AccountId, createTransaction);
            action.Result.TrySetResult(new DorvoVan.UI.State.Models.ActionResult(true, result));
        }

        public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, CreateTransactionRequestAction action, IDispatcher dispatcher)
        {
            var transactionType = GetTransactionType(action.Transaction.Classification.Identifier);
            var result = "Unable to add " + transactionType;

            // The reload hint is appended only when the shared handler did not deal with the error
            // code, giving for example "Unable to add Transaction. Please reload the page to try
            // again.".
            result = !wasErrorCodeHandled
                ? result + ". Please reload the page to try again."
                : result;

            action.Result.TrySetResult(new DorvoVan.UI.State.Models.ActionResult(false, result));

            return ValueTask.CompletedTask;
        }

        /// <summary>
        /// Compares the identifier with the ManualPosition classification value; every other number
        /// falls back to "Transaction".
        /// </summary>
        private static string GetTransactionType(int classification)
        {
            if (classification == DorvoVan.TransactionModel.Classifications.ManualPosition.Value)
            {
                return "Position";
            }

            return "Transaction";
        }

        public CreateTransactionEffect(
            IIndividualProvider individualProvider,
            TransactionsServiceClient client,
            IApiRequestErrorHandler apiRequestErrorHandler)
        {
            _individualProvider = individualProvider;
            _client = client;
            _apiRequestErrorHandler = apiRequestErrorHandler;
        }

        bool IEffect.ShouldReactToAction(object action) => action is CreateTransactionRequestAction;

        /// <summary>
        /// Each handled failure path first awaits the shared error handler and then passes its
        /// result into OnError, so that order decides whether the reload hint appears.
        /// </summary>
        async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
        {
            try
            {
                await HandleRequestAsync((CreateTransactionRequestAction) action, dispatcher);
            }
            catch (ApiException ex)
            {
                var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
                await OnError(ex, wasErrorCodeHandled, (CreateTransactionRequestAction)action, dispatcher);
            }
            catch (TaskCanceledException ex)
            {
                var isTimeoutException = ex.InnerException is TimeoutException;
                // A cancellation wrapping a TimeoutException is given status 408, the HTTP
                // request-timeout code; any other cancellation gets 499.
                var statusCode = isTimeoutException ? 408 : 499;

                var apiException = new ApiException(ex.Message, statusCode, ex);
                var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
                await OnError(apiException, wasErrorCodeHandled, (CreateTransactionRequestAction)action, dispatcher);
            }
            catch (HttpRequestException ex)
            {
                // Transport failures raised as HttpRequestException are reported to the handler as
                // status 500.
                var apiException = new ApiException(ex.Message, 500, ex);
                var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
                await OnError(apiException, wasErrorCodeHandled, (CreateTransactionRequestAction)action, dispatcher);
            }
            catch (Exception ex)
            {
                ((CreateTransactionRequestAction)action).Result?.TrySetException(ex);
                // Any other exception faults the caller's awaited task first, then propagates out
                // of the effect unchanged.
                throw;
            }
        }
    }
}
