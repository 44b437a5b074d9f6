/*
 * Loads the warnings for one asset as a Fluxor effect. A LoadMissingBasisWarningsActionRequest
 * resolves the current individual id, calls the transactions service, converts each warning kind
 * from its service type to its local model through a matching adapter, and dispatches
 * LoadMissingBasisWarningsAction. Three failure kinds (ApiException, TaskCanceledException and
 * HttpRequestException) end up as an ApiException. Each one goes first to the shared error handler
 * and then to OnError, which dispatches the failure action. Any other exception type escapes
 * HandleAsync.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using UnmappedTransactionsWarning = DorvoVan.UI.State.Features.Individual.Transactions.Models.UnmappedTransactionsWarning;
using InflowMissingBasisWarning = DorvoVan.UI.State.Features.Individual.Transactions.Models.InflowMissingBasisWarning;
using EmptyPlatformAccountWarning = DorvoVan.UI.State.Features.Individual.Transactions.Models.EmptyPlatformAccountWarning;
using DuplicateBlockchainAddressWarning = DorvoVan.UI.State.Features.Individual.Transactions.Models.DuplicateBlockchainAddressWarning;
using DuplicateDataWarning = DorvoVan.UI.State.Features.Individual.Transactions.Models.DuplicateDataWarning;
using ImportLimitationWarning = DorvoVan.UI.State.Features.Individual.Transactions.Models.ImportLimitationWarning;
using ReviewDepositsWarning = DorvoVan.UI.State.Features.Individual.Transactions.Models.ReviewDepositsWarning;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingBasisWarnings;

/// <summary>
/// Fetches the warnings for one asset, maps each service type to its local model, and reports
/// failures as LoadMissingBasisWarningsRequestFailed.
/// </summary>
public class LoadMissingBasisWarningsEffect : IApiEffect<LoadMissingBasisWarningsActionRequest>
{
    /// <summary>
    /// Queried on every request rather than once at construction.
    /// </summary>
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;
    /// <summary>
    /// There is one adapter per warning kind, seven in all, each used only through ToLocal. Five
    /// are applied to collections and two, inflow and review deposits, to a single optional value.
    /// </summary>
    private readonly IAdapter<UnmappedTransactionsWarning, API.Clients.TransactionsService.UnmappedTransactionsWarning> _unmappedTransactionsWarningAdapter;
    private readonly IAdapter<InflowMissingBasisWarning, API.Clients.TransactionsService.InflowMissingBasisWarning> _inflowMissingBasisWarningAdapter;
    private readonly IAdapter<EmptyPlatformAccountWarning, API.Clients.TransactionsService.EmptyPlatformAccountWarning> _emptyPlatformAccountWarningAdapter;
    private readonly IAdapter<DuplicateBlockchainAddressWarning, API.Clients.TransactionsService.DuplicateBlockchainAddressWarning> _duplicateBlockchainAddressWarningAdapter;
    private readonly IAdapter<DuplicateDataWarning, API.Clients.TransactionsService.DuplicateDataWarning> _duplicateDataWarningAdapter;
    private readonly IAdapter<ImportLimitationWarning, API.Clients.TransactionsService.ImportLimitationWarning> _importLimitationWarningAdapter;
    private readonly IAdapter<ReviewDepositsWarning, API.Clients.TransactionsService.ReviewDepositsWarning> _reviewDepositsWarningAdapter;
    /// <summary>
    /// The only dependency used on the failure path, called before OnError in every catch block.
    /// </summary>
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public LoadMissingBasisWarningsEffect(
        IIndividualProvider individualProvider,
        TransactionsServiceClient client,
        IAdapter<UnmappedTransactionsWarning, API.Clients.TransactionsService.UnmappedTransactionsWarning> unmappedTransactionsWarningAdapter,
        IAdapter<InflowMissingBasisWarning, API.Clients.TransactionsService.InflowMissingBasisWarning> inflowMissingBasisWarningAdapter,
        IAdapter<EmptyPlatformAccountWarning, API.Clients.TransactionsService.EmptyPlatformAccountWarning> emptyPlatformAccountWarningAdapter,
        IAdapter<DuplicateBlockchainAddressWarning, API.Clients.TransactionsService.DuplicateBlockchainAddressWarning> duplicateBlockchainAddressWarningAdapter,
        IAdapter<DuplicateDataWarning, API.Clients.TransactionsService.DuplicateDataWarning> duplicateDataWarningAdapter,
        IAdapter<ImportLimitationWarning, API.Clients.TransactionsService.ImportLimitationWarning> importLimitationWarningAdapter,
        IAdapter<ReviewDepositsWarning, API.Clients.TransactionsService.ReviewDepositsWarning> reviewDepositsWarningAdapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _unmappedTransactionsWarningAdapter = unmappedTransactionsWarningAdapter;
        _inflowMissingBasisWarningAdapter = inflowMissingBasisWarningAdapter;
        _emptyPlatformAccountWarningAdapter = emptyPlatformAccountWarningAdapter;
        _duplicateBlockchainAddressWarningAdapter = duplicateBlockchainAddressWarningAdapter;
        _duplicateDataWarningAdapter = duplicateDataWarningAdapter;
        _importLimitationWarningAdapter = importLimitationWarningAdapter;
        _reviewDepositsWarningAdapter = reviewDepositsWarningAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// Only the request action triggers this effect; the result and failure actions it dispatches
    /// are ignored, so it cannot re-trigger itself.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadMissingBasisWarningsActionRequest;

    /// <summary>
    /// Each transport failure is turned into an ApiException, so the error handler and OnError
    /// always receive one exception type.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            // ShouldReactToAction admits only this request type, so the cast holds whenever Fluxor
            // routes an action here.
            await HandleRequestAsync((LoadMissingBasisWarningsActionRequest) action, dispatcher);
        }
        catch (ApiException ex)
        {
            // The handler is awaited before the failure action is dispatched, so its own side
            // effects come first. Its boolean result is passed on to OnError.
            var isErrorHandled = await _apiRequestErrorHandler.TryHandleError(ex);

            // The same cast as in the try block, needed because the catch has no access to the
            // typed variable.
            await OnError(ex, isErrorHandled, (LoadMissingBasisWarningsActionRequest) action, dispatcher);
        }
        catch (TaskCanceledException tce)
        {
            // A cancellation wrapping a TimeoutException is treated as a timeout and mapped to
            // 408. Any other cancellation is mapped to 499.
            var errorWasTimeout = tce.InnerException is TimeoutException;
            // The original TaskCanceledException is kept as the inner exception, so the cause
            // stays on the ApiException. For example, an inner TimeoutException yields status 408,
            // while a cancellation with no inner exception yields 499.
            var ex = new ApiException(tce.Message, errorWasTimeout ? 408 : 499, tce);

            var isErrorHandled = await _apiRequestErrorHandler.TryHandleError(ex);

            await OnError(ex, isErrorHandled, (LoadMissingBasisWarningsActionRequest) action, dispatcher);
        }        
        catch (HttpRequestException hre)
        {
            // Network-level failures carry no HTTP status from the service, so they are reported
            // as 500.
            var ex = new ApiException(hre.Message, 500, hre);

            // The same handler-then-OnError order as the other two catch blocks, so all three
            // failure kinds reach the store the same way.
            var isErrorHandled = await _apiRequestErrorHandler.TryHandleError(ex);

            await OnError(ex, isErrorHandled, (LoadMissingBasisWarningsActionRequest) action, dispatcher);
        }
    }

    /// <summary>
    /// Public and free of try/catch. Called directly rather than through HandleAsync, its
    /// exceptions reach the caller unconverted and no failure action is dispatched.
    /// </summary>
    public async Task HandleRequestAsync(LoadMissingBasisWarningsActionRequest action, IDispatcher dispatcher)
    {
        // The individual id is resolved on every request, so the call always uses the current
        // individual.
        var individualId = await _individualProvider.GetIndividualId();

        // Both the individual id and the asset id are passed as given; the asset id is also copied
        // onto the result action, which ties the warnings to the asset that was requested.
        var resp = await _client.GetMissingBasisWarningsAsync(individualId, action.AssetId);

        // Each collection goes through ToImmutableHashSet, so local models that compare as equal
        // after mapping collapse into a single entry.
        dispatcher.Dispatch(new LoadMissingBasisWarningsAction()
        {
            AssetId = action.AssetId,
            DuplicateBlockchainAddressWarnings = resp.DuplicateBlockchainAddressWarning.Select(o => _duplicateBlockchainAddressWarningAdapter.ToLocal(o)).ToImmutableHashSet(),
            DuplicateDataWarnings = resp.DuplicateDataWarnings.Select(o => _duplicateDataWarningAdapter.ToLocal(o)).ToImmutableHashSet(),
            EmptyPlatformAccountWarnings = resp.EmptyPlatformAccountWarnings.Select(o => _emptyPlatformAccountWarningAdapter.ToLocal(o)).ToImmutableHashSet(),
            UnmappedTransactionsWarnings = resp.UnmappedTransactionsWarnings.Select(o => _unmappedTransactionsWarningAdapter.ToLocal(o)).ToImmutableHashSet(),
            InflowMissingBasisWarning = resp.InflowMissingBasisWarning != null ? _inflowMissingBasisWarningAdapter.ToLocal(resp.InflowMissingBasisWarning) : null,
            ImportLimitationWarnings = resp.ImportLimitationWarnings.Select(o => _importLimitationWarningAdapter.ToLocal(o)).ToImmutableHashSet(),
            ReviewDepositsWarning = resp.ReviewDepositsWarning != null ? _reviewDepositsWarningAdapter.ToLocal(resp.ReviewDepositsWarning) : null,
        });
    }

    /// <summary>
    /// Dispatches the failure action whether or not the error handler dealt with the error, so the
    /// loading state can always leave Loading.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadMissingBasisWarningsActionRequest action, IDispatcher dispatcher)
    {
        // The failure action is created with no properties set, so it carries neither the asset id
        // nor the exception. It is dispatched whatever wasErrorCodeHandled says.
        dispatcher.Dispatch(new LoadMissingBasisWarningsRequestFailed());

        // Dispatch is synchronous here, so the method returns an already completed ValueTask and
        // allocates no task.
        return ValueTask.CompletedTask;
    }
}
