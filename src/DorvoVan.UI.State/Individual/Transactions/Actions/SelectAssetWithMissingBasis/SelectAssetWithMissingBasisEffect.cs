/*
 * Handles a request to select an asset with missing cost basis. It requests that asset's warnings,
 * optionally reloads the warning transaction list filtered to the asset, fetches the asset's
 * missing-basis summary from the report service, and dispatches the result action with the
 * converted overview. The explicit IEffect members react only to the request type and run the work
 * inside error handling. That handling turns cancellations and HTTP failures into ApiException
 * status codes before the shared error handler and OnError run.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingBasisWarnings;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using System.Collections.Immutable;
using System.Net.Http;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SelectAssetWithMissingBasis;

public class SelectAssetWithMissingBasisEffect : IApiEffect<SelectAssetWithMissingBasisActionRequest>, IEffect
{
    private readonly ReportServiceClient _reportService;
    private readonly IIndividualProvider _individualProvider;
    private readonly IState<TransactionWarningsState> _transactionWarningsState;
    private API.Clients.Abstractions.IApiRequestErrorHandler _apiRequestErrorHandler;

    public SelectAssetWithMissingBasisEffect(
        ReportServiceClient reportService,
        IIndividualProvider individualProvider,
        IState<TransactionWarningsState> transactionWarningsState,
        API.Clients.Abstractions.IApiRequestErrorHandler apiRequestErrorHandler
    )
    {
        _reportService = reportService;
        _individualProvider = individualProvider;
        _transactionWarningsState = transactionWarningsState;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Dispatch order is fixed: the warnings request goes out first, the transaction reload second,
    /// and the result action last, once the summary call returns.
    /// </summary>
    public async Task HandleRequestAsync(
        SelectAssetWithMissingBasisActionRequest action,
        IDispatcher dispatcher
    )
    {
        dispatcher.Dispatch(new LoadMissingBasisWarningsActionRequest
        {
            AssetId = action.AssetId,
        });
        var individualId = await _individualProvider.GetIndividualId();

        // A silent load skips the transaction reload and only refreshes the warnings and the
        // summary.
        if (!action.SilentLoad)
        {
            // The reload filters to this asset's non-ignored transactions and keeps the stored
            // sort direction. It starts at page 1 with the stored page size and no query id, and
            // asks for type counts, group headers and portfolio data. InitialLoad is true only
            // while the list's loading value is still Unloaded.
            var loadTransactionAction = new LoadMissingCostBasisWarningTransactionsActionRequest(
                individualId
            )
            {
                TransactionFilters = action.SilentLoad
                    ? _transactionWarningsState.Value.TransactionFilters
                    : new TransactionFilters
                    {
                        Assets = new FilterItemMultiValue<string>
                        {
                            FieldName = nameof(TransactionFilters.Assets),
                            Values = new HashSet<string> { action.AssetId }.ToImmutableHashSet(),
                        },
                        NotIgnored = new FilterItemSingleValue<bool?>
                        {
                            Value = true,
                            FieldName = nameof(TransactionFilters.NotIgnored),
                        },
                    },
                SortDirection = _transactionWarningsState.Value.SortDirection,
                LoadTransactionTypeCounts = !action.SilentLoad,
                LoadGroupHeaders = !action.SilentLoad,
                LoadPortfolioData = !action.SilentLoad,
                InitialLoad = _transactionWarningsState.Value.TransactionsListLoadingValue == LoadingValue.Unloaded,
                ClientPaginationDetails = new ClientPaginationDetails
                {
                    PageItemLimit = _transactionWarningsState.Value.PageSize,
                    PageNumbers = action.SilentLoad ? _transactionWarningsState.Value.ServerPaginationDetails?.PageNumbers : [1],
                    QueryId = action.SilentLoad ? _transactionWarningsState.Value.ServerPaginationDetails?.QueryId : null,
                },
            };

            dispatcher.Dispatch(loadTransactionAction);
        }

        // If this call or the id lookup throws an ApiException, TaskCanceledException or
        // HttpRequestException, the result dispatch below is skipped and OnError runs instead.
        var overview = await _reportService.GetMissingBasisSummaryAsync(individualId, action.AssetId);

        // Amounts are converted with the ToBigDecimal extension; the disposal date and transaction
        // id pass through unchanged.
        var overviewModel = new MissingBasisOverview
        {
            Total = overview.Total.ToBigDecimal(),
            PotentialImpact = overview.PotentialImpact.ToBigDecimal(),
            FirstDisposalDate = overview.FirstDisposalDate,
            FirstDisposalTransactionId = overview.FirstDisposalTransactionId,
        };

        dispatcher.Dispatch(new SelectAssetWithMissingBasisAction
        {
            AssetId = action.AssetId,
            Overview = overviewModel,
        });
    }

    public ValueTask OnError(
        ApiException ex,
        bool wasErrorCodeHandled,
        SelectAssetWithMissingBasisActionRequest action,
        IDispatcher dispatcher
    )
    {
        // A default overview is dispatched so the selection still ends with a result action,
        // whether or not the error code was handled.
        dispatcher.Dispatch(new SelectAssetWithMissingBasisAction { AssetId = action.AssetId, Overview = new() });

        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is SelectAssetWithMissingBasisActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var request = (SelectAssetWithMissingBasisActionRequest)action;

        try
        {
            await HandleRequestAsync(request, dispatcher);
        }
        catch (ApiException ex)
        {
            await HandleApiErrorAsync(ex, request, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation caused by a timeout maps to 408; any other cancellation maps to 499.
            var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
            await HandleApiErrorAsync(new ApiException(ex.Message, statusCode, ex), request, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport failures map to 500; exceptions of other types are not caught and
            // propagate out of the effect.
            await HandleApiErrorAsync(new ApiException(ex.Message, 500, ex), request, dispatcher);
        }
    }

    private async Task HandleApiErrorAsync(
        ApiException ex,
        SelectAssetWithMissingBasisActionRequest action,
        IDispatcher dispatcher
    )
    {
        // The shared handler sees the error first and reports whether it handled the code; OnError
        // runs in both cases.
        var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
        await OnError(ex, wasErrorCodeHandled, action, dispatcher);
    }
}
