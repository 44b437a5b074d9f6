/*
 * Loads the missing basis impact per asset for one individual and chooses an asset to select.
 * HandleRequestAsync selects a given initial asset first, requests asset data, queries the report
 * service, parses the string amounts to BigDecimal and dispatches the map; without an initial
 * asset it then selects the largest impact. OnError marks the load failed and may fall back to the
 * first asset id held in state.
 */
using System.Collections.Immutable;
using DorvoVan.Numerics;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.SelectAssetWithMissingBasis;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadAssetsMissingBasisImpact;

public class LoadAssetsMissingBasisImpactEffect(ReportServiceClient client, IState<TransactionWarningsState> transactionWarningsState, IApiRequestErrorHandler apiRequestErrorHandler)
    : IApiEffect<LoadAssetsMissingBasisImpactActionRequest>
{
    private readonly ReportServiceClient _client = client;
    private readonly IState<TransactionWarningsState> _transactionWarningsState = transactionWarningsState;
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadAssetsMissingBasisImpactActionRequest action, IDispatcher dispatcher)
    {
        if (action != null && !action.SilentLoad && action.InitialAssetId != null)
        {
            dispatcher.Dispatch(new SelectAssetWithMissingBasisActionRequest(action.InitialAssetId, action.SilentLoad));
        }

        // The initial asset is merged in so its asset data loads too; e.g. AssetIds {A} with
        // initial B requests {A, B}.
        var assetIds = action.InitialAssetId != null ? action.AssetIds.Add(action.InitialAssetId).ToImmutableHashSet() : action.AssetIds.ToImmutableHashSet();
        dispatcher.Dispatch(new LoadAssetsActionRequest() { AssetIds = assetIds });

        // The check uses action.AssetIds, not the merged set, so a request with only an initial
        // asset skips the query and stores an empty map.
        if (!action.AssetIds.Any())
        {
            dispatcher.Dispatch(new LoadAssetsMissingBasisImpactAction(ImmutableDictionary<string, BigDecimal>.Empty));
            return;
        }

        var query = new GetAssetsMissingBasisImpactQuery()
        {
            AssetIds = assetIds
        };
        var missingBasisForAsset = (await _client.GetAssetsMissingBasisImpactAsync(action.IndividualId, query))
            .ToImmutableDictionary(o => o.Key, o => BigDecimal.Parse(o.Value));

        // Orders by impact, largest first; on an empty map FirstOrDefault yields a default pair
        // whose Key is null.
        string? missingBasisImpactAssetId = missingBasisForAsset
            .OrderByDescending(o => o.Value)
            .FirstOrDefault().Key;

        // Falls back to the first requested id when nothing came back; e.g. impacts {A: 5, B: 12}
        // select B.
        string assetIdMissingTaxImpact = string.IsNullOrEmpty(missingBasisImpactAssetId)
            ? action.AssetIds.First()
            : missingBasisImpactAssetId;

        dispatcher.Dispatch(new LoadAssetsMissingBasisImpactAction(missingBasisForAsset));

        // Selection by impact follows the map dispatch and only runs when no initial asset was
        // already selected at the start.
        if (action != null && !action.SilentLoad && action.InitialAssetId == null)
        {
            dispatcher.Dispatch(new SelectAssetWithMissingBasisActionRequest(assetIdMissingTaxImpact, action.SilentLoad));
        }
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadAssetsMissingBasisImpactActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadAssetsMissingBasisImpactActionRequestFailed());

        // Silent loads and loads with an initial asset select nothing further after a failure.
        if (action.SilentLoad || action.InitialAssetId != null) return ValueTask.CompletedTask;

        var assetIdMissingTaxImpact = _transactionWarningsState.Value.AssetIdsWithMissingBasis.FirstOrDefault();

        if (!string.IsNullOrEmpty(assetIdMissingTaxImpact))
        {
            dispatcher.Dispatch(new SelectAssetWithMissingBasisActionRequest(assetIdMissingTaxImpact, action.SilentLoad));
        }

        return ValueTask.CompletedTask;
    }
}
