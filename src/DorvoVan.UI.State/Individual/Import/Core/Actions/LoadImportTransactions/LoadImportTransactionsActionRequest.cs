/*
 * Loads the transaction list for the import view. The request record defaults LoadPortfolioData to
 * false. Its effect copies the request with a NotIgnored filter forced to true and hands it to the
 * shared virtual-scroll loader, which reads ImportState and dispatches
 * LoadImportTransactionsAction with the results. The request's Result is completed once loading
 * succeeds. The explicit IEffect handler maps failures to ApiException for the error handler and
 * faults Result on any other exception.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsVirtualScroll;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using System;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using System.Net.Http;
using DorvoVan.UI.State.Infrastructure.Effects;
using ImportState = DorvoVan.UI.State.Features.Individual.Import.Core.Store.ImportState;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTransactions;

public record LoadImportTransactionsActionRequest([DependsOn(nameof(IndividualId))] Guid IndividualId) : LoadTransactionsActionRequestBase
{
    public override bool LoadPortfolioData { get; init; } = false;
}

public class LoadImportTransactionsRequestEffect : LoadTransactionsVirtualScrollEffect, IApiEffect<LoadImportTransactionsActionRequest>, IEffect
{
    private readonly IState<ImportState> _importState;
    private readonly IIndividualProvider _individualProvider;
    private readonly IAdapter<Transactions.Models.Transaction, TxResult> _transactionAdapter;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadImportTransactionsActionRequest action, IDispatcher dispatcher)
    {
        // The individual id comes from the provider, not from the request's own IndividualId
        // property.
        var individualId = await _individualProvider.GetIndividualId();
        
        // The with expression copies the request, so the caller's action keeps its original
        // filters. When TransactionFilters is null a new empty set is used. Either way NotIgnored
        // is overwritten, so a caller passing Accounts = X and NotIgnored = false ends up loading
        // Accounts = X with NotIgnored = true.
        var newAction = action with
        {
            TransactionFilters = (action.TransactionFilters ?? new TransactionFilters()) with
            {
                NotIgnored = new FilterItemSingleValue<bool?>()
                {
                    Value = true,
                    FieldName = nameof(LoadTransactionsActionBase.TransactionFilters.NotIgnored)
                }
            }
        };

        await LoadTransactions<LoadImportTransactionsAction>(
            newAction,
            () => _importState.Value,
            individualId,
            _transactionAdapter,
            dispatcher,
            _client);

        // Reached only when LoadTransactions finishes without throwing; it releases any code
        // awaiting the request's Result.
        action.Result.SetResult();
    }
    
    public LoadImportTransactionsRequestEffect(IState<ImportState> importState, 
        IIndividualProvider individualProvider, 
        IAdapter<Transactions.Models.Transaction, TxResult> transactionAdapter,
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _importState = importState;
        _individualProvider = individualProvider;
        _transactionAdapter = transactionAdapter;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadImportTransactionsActionRequest;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadImportTransactionsActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var failHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            // OnError is not declared on this class, so it is called through the IApiEffect
            // interface.
            await ((IApiEffect<LoadImportTransactionsActionRequest>)this).OnError(ex, failHandled, (LoadImportTransactionsActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            var isTimeout = ex.InnerException is TimeoutException;
            var apiException =
                new ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            var failHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadImportTransactionsActionRequest>)this).OnError(apiException, failHandled, (LoadImportTransactionsActionRequest)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiException = new ApiException(ex.Message, 500, ex);
            var failHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<LoadImportTransactionsActionRequest>)this).OnError(apiException, failHandled, (LoadImportTransactionsActionRequest)action, dispatcher);
        }
        // There are currently some exceptions that are thrown in this component, 
        // so we need to make sure we set the result to avoid dangling tasks
        catch (Exception ex)
        {
            ((LoadImportTransactionsActionRequest)action).Result?.TrySetException(ex);
            // Rethrowing with throw; keeps the original stack trace after Result has been faulted.
            // Result is null-checked because the request may not carry one.
            throw;
        }
    }
}
