/*
 * Loads the balance warning for one asset and platform account. It asks the transactions service
 * about the current individual and dispatches a LoadAssetBalanceWarningAction with the
 * negative-balance transaction id, or null when there is none. The IEffect members are the entry
 * point: they react only to the request type and run HandleRequestAsync. API, cancellation and
 * HTTP failures become one ApiException, which goes to the shared error handler first and then to
 * OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadAssetWarning;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadAssetBalanceWarning;

public class LoadAssetBalanceWarningEffect : IApiEffect<LoadAssetBalanceWarningRequestAction>, IEffect
{
   private readonly IIndividualProvider _individualProvider;
   private readonly TransactionsServiceClient _client;
   private readonly IApiRequestErrorHandler _apiRequestErrorHandler;

   public LoadAssetBalanceWarningEffect(IIndividualProvider individualProvider,
                                        TransactionsServiceClient client,
                                        IApiRequestErrorHandler apiRequestErrorHandler)
   {
      _individualProvider = individualProvider;
      _client = client;
      _apiRequestErrorHandler = apiRequestErrorHandler;
   }

   public async Task HandleRequestAsync(LoadAssetBalanceWarningRequestAction action, IDispatcher dispatcher)
   {
      // The individual id comes from the provider, so the request action only needs to carry the
      // asset and account ids.
      var individualId = await _individualProvider.GetIndividualId();

      var result = await _client.GetAssetBalanceWarningsAsync(individualId, action.AssetId, action.PlatformAccountId);
      // When the response has no NegativeBalanceWarning, the null-conditional operator passes a
      // null transaction id.
      dispatcher.Dispatch(new LoadAssetBalanceWarningAction(action.AssetId, action.PlatformAccountId, result.NegativeBalanceWarning?.TransactionId));
   }

   public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadAssetBalanceWarningRequestAction action, IDispatcher dispatcher)
   {
      // A failure dispatches the same result action with a default id, so the outcome matches
      // having no warning.
      dispatcher.Dispatch(new LoadAssetBalanceWarningAction(action.AssetId, action.PlatformAccountId, default));

      return ValueTask.CompletedTask;
   }

   bool IEffect.ShouldReactToAction(object action) => action is LoadAssetBalanceWarningRequestAction;

   async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
   {
      var request = (LoadAssetBalanceWarningRequestAction)action;
      ApiException apiException;
      try
      {
         await HandleRequestAsync(request, dispatcher);
         return;
      }
      catch (ApiException ex)
      {
         apiException = ex;
      }
      catch (TaskCanceledException ex)
      {
         // A cancellation caused by a TimeoutException maps to 408, and any other cancellation
         // maps to 499.
         var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
         apiException = new ApiException(ex.Message, statusCode, ex);
      }
      catch (HttpRequestException ex)
      {
         apiException = new ApiException(ex.Message, 500, ex);
      }

      // The shared handler runs before OnError, but OnError here ignores wasErrorCodeHandled and
      // dispatches in every case.
      var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
      await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
   }
}
