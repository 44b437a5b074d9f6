/*
 * Fluxor runs this effect when an EnableUserEditActionRequest is dispatched, and it navigates to
 * the chosen user's account through a NavigationManager extension, with no API call. The request's
 * reducer has already set LoadingValue to Loading. Only the failure path dispatches
 * EnableUserEditActionRequestFailed, whose reducer sets it back to Loaded. HandleAsync turns API,
 * cancellation and HTTP exceptions into ApiException and passes each one to the shared error
 * handler and then to OnError.
 */
using Fluxor;
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.Infrastructure.Security.Extensions;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.EnableUserEdit
{
    public class EnableUserEditRequestEffect : IApiEffect<EnableUserEditActionRequest>, IEffect
    {
        private readonly NavigationManager _navigator;
        private IApiRequestErrorHandler _apiRequestErrorHandler;

        public EnableUserEditRequestEffect(NavigationManager navigator, IApiRequestErrorHandler apiRequestErrorHandler)
        {
            _navigator = navigator;
            _apiRequestErrorHandler = apiRequestErrorHandler;
        }

        public Task HandleRequestAsync(EnableUserEditActionRequest action, IDispatcher dispatcher)
        {
            // The null-forgiving operators assume the request set both the id and the email;
            // neither is checked before navigating.
            _navigator.SelectUserAccount(action.UserId!, action.UserEmail!);
            // Navigation is synchronous, so an already completed task is returned, and success
            // dispatches no follow-up action.
            return Task.CompletedTask;
        }

        public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, EnableUserEditActionRequest action, IDispatcher dispatcher)
        {
            // wasErrorCodeHandled is not consulted, so the failure action is dispatched in every
            // case.
            dispatcher.Dispatch(new EnableUserEditActionRequestFailed());
            return ValueTask.CompletedTask;
        }

        bool IEffect.ShouldReactToAction(object action) => action is EnableUserEditActionRequest;

        async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
        {
            var request = (EnableUserEditActionRequest)action;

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
                // A timeout cancellation maps to 408, and any other cancellation maps to 499.
                var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
                await ReportErrorAsync(new ApiException(ex.Message, statusCode, ex), request, dispatcher);
            }
            catch (HttpRequestException ex)
            {
                await ReportErrorAsync(new ApiException(ex.Message, 500, ex), request, dispatcher);
            }
        }

        private async Task ReportErrorAsync(ApiException ex, EnableUserEditActionRequest action, IDispatcher dispatcher)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, action, dispatcher);
        }
    }
}
