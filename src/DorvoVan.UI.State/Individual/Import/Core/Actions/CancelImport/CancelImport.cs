/*
 * Cancels import tokens on the transactions service. HandleRequestAsync resolves the individual id
 * once and then ends each requested token with the Canceled reason, running all the calls
 * together. The explicit IEffect.HandleAsync wraps it and turns ApiException,
 * TaskCanceledException and HttpRequestException into ApiException values. Each of these goes to
 * the shared error handler and then to OnError.
 */
using Fluxor;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Infrastructure.Effects;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.CancelImport;

public record CancelImportAction()
{
    /// <summary>
    /// Defaults to an empty set, so an action built without ids is ignored by the effect rather
    /// than failing on a null set.
    /// </summary>
    public IImmutableSet<Guid> ImportTokenIds { get; init; } = ImmutableHashSet<Guid>.Empty;
}

public class CancelImportEffect(
    IIndividualProvider individualProvider,
    TransactionsServiceClient client,
    ILogger<CancelImportEffect> logger,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<CancelImportAction>
{
    readonly IIndividualProvider _individualProvider = individualProvider;
    readonly TransactionsServiceClient _client = client;
    readonly ILogger<CancelImportEffect> _logger = logger;
    IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(CancelImportAction action, IDispatcher dispatcher)
    {
        // An empty set returns before the individual id is fetched, so no service call is made at
        // all.
        if (!action.ImportTokenIds.Any())
        {
            return;
        }

        var tasks = new List<Task>();
        var individualId = await _individualProvider.GetIndividualId();
        foreach (var importTokenId in action.ImportTokenIds)
        {
            // Each call starts as soon as it is added to the list, and only the WhenAll below
            // waits on them.
            tasks.Add(_client.EndImportAsync(individualId, importTokenId, API.Clients.TransactionsService.EndImportReason.Canceled));
        }

        try
        {
            // WhenAll waits for every call to settle even if one fails. The catch logs and does
            // not rethrow, so failures of the end-import calls stop here. Only an exception from
            // GetIndividualId, which runs outside this try, can reach the mapping in HandleAsync.
            await Task.WhenAll(tasks);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to cancel import token.");
        }
    }

    /// <summary>
    /// Fluxor asks this before routing an action here, and accepting only CancelImportAction is
    /// what makes the casts in HandleAsync valid.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is CancelImportAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        ApiException apiException;
        try
        {
            await HandleRequestAsync((CancelImportAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            apiException = ex;
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await ((IApiEffect<CancelImportAction>)this).OnError(apiException, handled, (CancelImportAction)action, dispatcher);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose inner exception is a TimeoutException is treated as a timeout
            // and mapped to 408; any other cancellation gets 499.
            var timedOut = ex.InnerException is TimeoutException;
            apiException = new ApiException(ex.Message, timedOut ? 408 : 499, ex);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await ((IApiEffect<CancelImportAction>)this).OnError(apiException, handled, (CancelImportAction)action, dispatcher);
        }
        catch (HttpRequestException ex)
        {
            // Transport-level failures are mapped to status 500 before going through the same
            // error handling as API errors.
            apiException = new ApiException(ex.Message, 500, ex);
            var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
            await ((IApiEffect<CancelImportAction>)this).OnError(apiException, handled, (CancelImportAction)action, dispatcher);
        }
    }
}
