/*
 * Fluxor effect that sends an edit command for one transaction id on behalf of the current
 * individual, then completes the action's TaskCompletionSource with an ActionResult. The explicit
 * IEffect members route the action to HandleRequestAsync. They turn API, cancellation and HTTP
 * failures into an ApiException, pass it to the shared error handler, and then call OnError, which
 * completes the source with a failure message. Unrecognised exceptions fault the source and are
 * rethrown.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Net.Http;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.EditTransaction
{
    public class EditTransactionEffect : IApiEffect<EditTransactionRequestAction>
    {
        private readonly IIndividualProvider _individualProvider;
        private readonly TransactionsServiceClient _client;

        private IApiRequestErrorHandler _apiRequestErrorHandler;

        /// <summary>
        /// The model is wrapped in an EditTransactionCommand before the individual id is fetched;
        /// the success result is set only after the service call returns without throwing.
        /// </summary>
        public async Task HandleRequestAsync(EditTransactionRequestAction action, IDispatcher dispatcher)
        {
            var modifyTransaction = new EditTransactionCommand
            {
                Transaction = action.Transaction
            };

            var individualId = await _individualProvider.GetIndividualId();
            await _client.EditTransactionAsync(individualId, action.TransactionId, modifyTransaction);
            action.Result.TrySetResult(new DorvoVan.UI.State.Models.ActionResult(true, "Transaction edited."));
        }

        public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, EditTransactionRequestAction action, IDispatcher dispatcher)
        {
            // When the handler did not handle the error code, the user is told to reload;
            // otherwise only "Unable to edit transaction." is shown.
            var result = !wasErrorCodeHandled
                ? "Unable to edit transaction. Please reload the page to try again."
                : "Unable to edit transaction.";

            action.Result.TrySetResult(new DorvoVan.UI.State.Models.ActionResult(false, result));

            return ValueTask.CompletedTask;
        }

        public EditTransactionEffect(IIndividualProvider individualProvider, TransactionsServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
        {
            _individualProvider = individualProvider;
            _client = client;
            _apiRequestErrorHandler = apiRequestErrorHandler;
        }

        /// <summary>
        /// Only EditTransactionRequestAction instances reach HandleAsync, which makes its direct
        /// casts valid.
        /// </summary>
        bool IEffect.ShouldReactToAction(object action) => action is EditTransactionRequestAction;

        async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
        {
            try
            {
                await HandleRequestAsync((EditTransactionRequestAction) action, dispatcher);
            }
            catch (ApiException ex)
            {
                var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex);
                await OnError(ex, wasErrorCodeHandled, (EditTransactionRequestAction)action, dispatcher);
            }
            catch (TaskCanceledException ex)
            {
                var isTimeoutException = ex.InnerException is TimeoutException;
                // A timeout-caused cancellation is reported as 408, and any other cancellation as
                // 499.
                var statusCode = isTimeoutException ? 408 : 499;

                var apiException = new ApiException(ex.Message, statusCode, ex);
                var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
                await OnError(apiException, wasErrorCodeHandled, (EditTransactionRequestAction)action, dispatcher);
            }
            catch (HttpRequestException ex)
            {
                // A transport-level HttpRequestException becomes status 500.
                var apiException = new ApiException(ex.Message, 500, ex);
                var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
                await OnError(apiException, wasErrorCodeHandled, (EditTransactionRequestAction)action, dispatcher);
            }
            catch (Exception ex)
            {
                ((EditTransactionRequestAction)action).Result?.TrySetException(ex);
                // The caller's task is faulted before rethrowing, so an awaiting caller also
                // observes the failure.
                throw;
            }
        }
    }
}
