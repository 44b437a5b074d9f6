/*
 * Fluxor runs this effect when a DeleteUserActionRequest is dispatched, and it closes the account
 * through the user service client. On success it calls the request's success callback and
 * dispatches DeleteUserAction, whose reducer clears the selected user. On failure it calls the
 * fail callback and dispatches DeleteUserActionRequestFailed, which sets loading back to Loaded.
 * HandleAsync turns API, cancellation and HTTP exceptions into ApiException and passes each one to
 * the shared error handler and then to OnError; other exception types are not caught.
 */
using Fluxor;
using System.Net.Http;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.UserService;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.DeleteUser
{
    public class DeleteUserEffect : IApiEffect<DeleteUserActionRequest>, IEffect
    {
        private readonly UserServiceClient _client;
        private IApiRequestErrorHandler _apiRequestErrorHandler;

        public DeleteUserEffect(UserServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
        {
            _client = client;
            _apiRequestErrorHandler = apiRequestErrorHandler;
        }

        public async Task HandleRequestAsync(DeleteUserActionRequest action, IDispatcher dispatcher)
        {
            await _client.CloseAccountAsync(action.UserId);
            // This runs only if CloseAccountAsync finished without throwing; if it throws, both
            // the callback and the dispatch are skipped.
            action.OnSuccess("User deleted");
            dispatcher.Dispatch(new DeleteUserAction());
        }

        public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DeleteUserActionRequest action, IDispatcher dispatcher)
        {
            action.OnFail("Failed to delete user");
            dispatcher.Dispatch(new DeleteUserActionRequestFailed());
            return ValueTask.CompletedTask;
        }

        bool IEffect.ShouldReactToAction(object action) => action is DeleteUserActionRequest;

        async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
        {
            var request = (DeleteUserActionRequest)action;

            try
            {
                await HandleRequestAsync(request, dispatcher);
            }
            catch (ApiException ex)
            {
                await ReportErrorAsync(ex, request, dispatcher);
            }
            catch (TaskCanceledException ex)
            {
                // A cancellation caused by a timeout maps to 408, and any other cancellation maps
                // to 499.
                var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
                await ReportErrorAsync(new ApiException(ex.Message, statusCode, ex), request, dispatcher);
            }
            catch (HttpRequestException ex)
            {
                await ReportErrorAsync(new ApiException(ex.Message, 500, ex), request, dispatcher);
            }
        }

        private async Task ReportErrorAsync(ApiException ex, DeleteUserActionRequest action, IDispatcher dispatcher)
        {
            // The handler's result is passed on to OnError, which ignores it and reports the
            // failure either way.
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, action, dispatcher);
        }
    }
}
