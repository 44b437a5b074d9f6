using System.Threading.Tasks;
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

   bool IEffect.ShouldReactToAction(object action) => action is TAction;

   /// <summary>
   /// An API error that the effect does not catch itself reaches its OnError hook, with nothing
   /// having handled its code.
   /// </summary>
   async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
   {
      try
      {
         await HandleRequestAsync((TAction)action, dispatcher);
      }
      catch (ApiException ex)
      {
         await OnError(ex, false, (TAction)action, dispatcher);
      }
   }
}
