/*
 * Handles LoadOverviewRequestAction by calling the transactions service twice in parallel: once
 * for the global and platform balance summary, and once for the latest transaction's cost-basis
 * balance. It then dispatches LoadOverviewAction with the results. IEffect.HandleAsync wraps
 * HandleRequestAsync. It turns cancellations and HTTP failures into ApiException with a status
 * code and passes each ApiException to the shared error handler. OnError then dispatches
 * LoadOverviewRequestFailed.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using Fluxor;
using DorvoVan.UI.State.Infrastructure.Effects;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadOverview;

public class LoadOverviewEffect : IApiEffect<LoadOverviewRequestAction>, IEffect
{
    private readonly TransactionsServiceClient _txClient;
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<AccountsState> _accountsState;
    private IApiRequestErrorHandler _apiRequestErrorHandler;


    public async Task HandleRequestAsync(LoadOverviewRequestAction action, IDispatcher dispatcher)
    {
        // Both requests need the individual id, so it is awaited before either one starts.
        var individualId = await _individualProvider.GetIndividualId();

        var globalSummaryTask = _txClient
            .GetAssetBalanceSummaryAsync(individualId, action.AssetId, action.PlatformAccountId);
        var currentCostBasisBalanceTask = GetCurrentCostBasisBalanceForAsset(individualId, action);

        // Both calls run at once, and reading .Result afterwards does not block; if either call
        // faults, this await throws and HandleAsync handles the exception.
        await Task.WhenAll(globalSummaryTask, currentCostBasisBalanceTask);

        dispatcher.Dispatch(new LoadOverviewAction(
            action.AssetId,
            action.PlatformAccountId,
            GlobalBalance: globalSummaryTask.Result.GlobalBalance.ToDouble(),
            PlatformBalance: action.PlatformAccountId.HasValue
                ? globalSummaryTask.Result.PlatformAssetBalance!.ToDouble()
                : null,
            CostBasisBalance: currentCostBasisBalanceTask.Result
        ));
    }

    /// <summary>
    /// Fetches a one-item page of non-ignored transactions for the asset, sorted in descending
    /// order, and reads the EndingBalance of that asset from the first transaction's
    /// AssetPoolBalances. Returns null when there is no transaction or no pool balance for the
    /// asset.
    /// </summary>
    private async Task<double?> GetCurrentCostBasisBalanceForAsset(Guid individualId, LoadOverviewRequestAction action)
    {
        var txClassifiedQuery = new SearchTransactionsQuery
        {
            AssetIds = new List<string>
            {
                action.AssetId,
            },
            SortOrder = SortOrder.Descending,
            PageStart = 1,
            PageEnd = 1,
            PageSize = 1,
            Ignored = false,
            MetadataOptions = new MetadataOptions
            {
                IncludeAssetBalances = true,
            }
        };

        var firstTransaction = (await _txClient.SearchTransactionsAsync(individualId, txClassifiedQuery))
            .TransactionsList
            .FirstOrDefault();

        return firstTransaction?
            .Metadata
            .AssetPoolBalances
            .FirstOrDefault(b => b.AssetId == action.AssetId)?
            .EndingBalance.ToDouble();
    }
    
    /// <summary>
    /// Dispatches the failure whether or not the handler dealt with the error code, so the overview
    /// entry can leave its Loading state either way.
    /// </summary>
    public async ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadOverviewRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LoadOverviewRequestFailed(
            action.AssetId,
            action.PlatformAccountId
        ));

        await ValueTask.CompletedTask;
    }

    public LoadOverviewEffect(
        TransactionsServiceClient txClient, 
        IIndividualProvider individualProvider,
        IState<AccountsState> accountsState, 
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _txClient = txClient;
        _individualProvider = individualProvider;
        _accountsState = accountsState;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
    
    /// <summary>
    /// Fluxor calls this effect only for request actions, which makes the casts in HandleAsync
    /// hold.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) =>
        action is LoadOverviewRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadOverviewRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, wasErrorCodeHandled, (LoadOverviewRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a timeout maps to 408, and any other cancellation maps to
            // 499.
            var int32StatusCode = ex.InnerException is TimeoutException
                ? 408
                : 499;
            var apiEx = new ApiException(ex.Message, int32StatusCode, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await OnError(apiEx, wasErrorCodeHandled, (LoadOverviewRequestAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport-level failures with no HTTP response are reported as status 500.
            var apiEx = new ApiException(ex.Message, 500, ex);
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(apiEx, false);
            await OnError(apiEx, wasErrorCodeHandled, (LoadOverviewRequestAction)action, dispatcher);
        }
    }
}
