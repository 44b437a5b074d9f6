/*
 * Fetches an individual's asset holdings from the report service, sorted descending, and reduces
 * them to a list of asset ids. In one bulk dispatch it sends a global asset load for those ids and
 * the report's asset list. When no asset is selected yet, it also selects the first id. Failures
 * take the shared path: they are converted to an ApiException, passed to the error handler, and
 * OnError dispatches LoadBalanceReportAssetsRequestFailed so the report stops loading.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SelectBalanceReport;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Extensions;
using Fluxor;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportAssets;

public class LoadBalanceReportAssetsEffect : IApiEffect<LoadBalanceReportAssetsActionRequest>, IEffect
{
   private readonly ReportServiceClient _client;
   /// <summary>
   /// Read only to check whether an asset is already selected before a default is chosen.
   /// </summary>
   private readonly IStateLoader<AssetBalanceReportState> _assetBalanceReportState;
   private readonly IApiRequestErrorHandler _apiRequestErrorHandler;

   public LoadBalanceReportAssetsEffect(ReportServiceClient client,
                                        IStateLoader<AssetBalanceReportState> assetBalanceReportState,
                                        IApiRequestErrorHandler apiRequestErrorHandler)
   {
      _client = client;
      _assetBalanceReportState = assetBalanceReportState;
      _apiRequestErrorHandler = apiRequestErrorHandler;
   }

   public async Task HandleRequestAsync(LoadBalanceReportAssetsActionRequest action, IDispatcher dispatcher)
   {
      var response = await _client.GetAssetHoldingsAsync(action.IndividualId, null, SortOrder.Descending, null, 0, int.MaxValue);
      // The list keeps the response order, including any duplicates. The hash set sent to the
      // global asset load drops duplicates.
      var assetIds = response.Entries.Items.Select(i => i.AssetId).ToImmutableList();

      var dispatches = new List<object>
      {
         new LoadAssetsActionRequest() { AssetIds = assetIds.ToImmutableHashSet() },
         new LoadBalanceReportAssetsAction() { AssetIds = assetIds }
      };

      // An existing selection is kept, and a default is added only when SelectedAssetId is null.
      if (_assetBalanceReportState.Value.SelectedAssetId == null)
         dispatches.Add(new SelectBalanceReportAction(assetIds.FirstOrDefault()));

      dispatcher.BulkDispatch(dispatches.ToArray());
   }

   public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadBalanceReportAssetsActionRequest action, IDispatcher dispatcher)
   {
      // Dispatched whether or not the error handler reported the code as handled.
      dispatcher.Dispatch(new LoadBalanceReportAssetsRequestFailed());

      return ValueTask.CompletedTask;
   }

   bool IEffect.ShouldReactToAction(object action) => action is LoadBalanceReportAssetsActionRequest;

   async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
   {
      var request = (LoadBalanceReportAssetsActionRequest)action;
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
         // Same mapping as other API effects: a cancellation caused by a timeout becomes 408, any
         // other becomes 499, and HTTP failures become 500.
         var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
         apiException = new ApiException(ex.Message, statusCode, ex);
      }
      catch (HttpRequestException ex)
      {
         apiException = new ApiException(ex.Message, 500, ex);
      }

      var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
      await OnError(apiException, wasErrorCodeHandled, request, dispatcher);
   }
}
