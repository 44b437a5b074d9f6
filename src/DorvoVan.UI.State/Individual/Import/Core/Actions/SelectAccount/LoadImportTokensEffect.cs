/*
 * Turns an account selection into a LoadImportTokensActionRequest for that account, listing only
 * the Active import state to handle; a null Id dispatches nothing. The explicit IEffect handler
 * wraps the dispatch in the same error mapping as the other API effects. Cancellations become 408
 * for timeouts or 499 otherwise, HttpRequestException becomes 500, and each ApiException goes to
 * the shared error handler before OnError.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTokens;
using Fluxor;
using System.Net.Http;
using System.Threading.Tasks;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.Messaging.TransactionsService.Enums;
using System.Collections.Generic;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;

public class LoadImportTokensEffect : IApiEffect<SelectAccountAction>, IEffect
{
    private IApiRequestErrorHandler _apiRequestErrorHandler;

    public Task HandleRequestAsync(SelectAccountAction action, IDispatcher dispatcher)
    {
        if (action.Id == null)
        {
            return Task.CompletedTask;
        }

        // The request is dispatched, not awaited, so this method completes as soon as the dispatch
        // call returns.
        dispatcher.Dispatch(new LoadImportTokensActionRequest
        {
            AccountId = action.Id,
            ImportStatesToHandle = new List<ImportState>() { ImportState.Active }
        });

        return Task.CompletedTask;
    }

    public LoadImportTokensEffect(IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }

    /// <summary>
    /// The type check lets HandleAsync cast to SelectAccountAction without failing.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is SelectAccountAction;
    }

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((SelectAccountAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var failHandled = await _apiRequestErrorHandler.TryHandleError(ex);
            // OnError is not declared on this class, so it is reached through the IApiEffect
            // interface.
            await ((IApiEffect<SelectAccountAction>)this).OnError(ex, failHandled, (SelectAccountAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            var isTimeout = ex.InnerException is TimeoutException;
            var apiException =
                new ApiException(ex.Message, isTimeout ? 408 : 499, ex);
            var failHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<SelectAccountAction>)this).OnError(apiException, failHandled, (SelectAccountAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            var apiException = new ApiException(ex.Message, 500, ex);
            var failHandled = await _apiRequestErrorHandler.TryHandleError(apiException);
            await ((IApiEffect<SelectAccountAction>)this).OnError(apiException, failHandled, (SelectAccountAction)action, dispatcher);
        }
    }
}
