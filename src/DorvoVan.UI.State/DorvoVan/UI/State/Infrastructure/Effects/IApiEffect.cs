using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using Fluxor;

namespace DorvoVan.UI.State.Infrastructure.Effects;

public interface IApiEffect<in TAction> : IEffect
{
   Task HandleRequestAsync(TAction action, IDispatcher dispatcher);

   /// <summary>
   /// Optional hook with a default that does nothing. The flag tells whether the error code was
   /// already handled elsewhere.
   /// </summary>
   ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, TAction action, IDispatcher dispatcher) =>
      ValueTask.CompletedTask;

   /// <summary>
   /// The handler the default HandleAsync gives an API error to before OnError.
   /// </summary>
   IApiRequestErrorHandler? ApiRequestErrorHandler => null;

   bool IEffect.ShouldReactToAction(object action) => action is TAction;

   /// <summary>
   /// An API error that the effect does not catch itself goes to its error handler, then to its
   /// OnError hook; a timeout or cancellation becomes 408 or 499 and a transport failure 500.
   /// </summary>
   async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
   {
      try
      {
         await HandleRequestAsync((TAction)action, dispatcher);
      }
      catch (ApiException ex)
      {
         await HandleErrorAsync(ex, (TAction)action, dispatcher);
      }
      catch (TaskCanceledException canceled)
      {
         var isTimeout = canceled.InnerException is TimeoutException;
         await HandleErrorAsync(new ApiException(canceled.Message, isTimeout ? 408 : 499, canceled), (TAction)action, dispatcher);
      }
      catch (HttpRequestException requestException)
      {
         await HandleErrorAsync(new ApiException(requestException.Message, 500, requestException), (TAction)action, dispatcher);
      }
   }

   private async Task HandleErrorAsync(ApiException ex, TAction action, IDispatcher dispatcher)
   {
      var wasHandled = ApiRequestErrorHandler is { } handler && await handler.TryHandleError(ex, false);
      await OnError(ex, wasHandled, action, dispatcher);
   }
}
