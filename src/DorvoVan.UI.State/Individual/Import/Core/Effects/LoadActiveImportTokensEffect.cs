/*
 * Loads the current individual's active import tokens when a LoadImportTokensActionRequest is
 * dispatched, converts them to local models and dispatches a LoadImportTokensAction carrying them.
 * Fluxor routes actions through ShouldReactToAction and HandleAsync, which wraps
 * HandleRequestAsync and turns API, cancellation and HTTP failures into an ApiException. Each such
 * failure goes first to the shared error handler and then to OnError, and no result action is
 * dispatched on failure.
 */
using DorvoVan.Messaging.UserAccountsManager;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTokens;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GrpcModels = DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.API.Clients.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Effects
{
    public class LoadActiveImportTokensEffect : IApiEffect<LoadImportTokensActionRequest>, IEffect
    {
        private readonly IIndividualProvider _individualProvider;
        private readonly IAdapter<Models.ImportToken, GrpcModels.ImportToken> _adapter;
        private readonly TransactionsServiceClient _client;
        private IApiRequestErrorHandler _apiRequestErrorHandler;

        public async Task HandleRequestAsync(LoadImportTokensActionRequest action, IDispatcher dispatcher)
        {
            // The individual id comes from the provider, not the request, so the request can only
            // narrow the load by account.
            var individualId = await _individualProvider.GetIndividualId();

            // AccountId is passed as given and may be null; the adapter maps each gRPC token to a
            // local ImportToken, and the hash set drops tokens that compare equal.
            var activeImportTokens = (await _client.GetActiveImportTokensAsync(individualId, action.AccountId))
                .Select(t => _adapter.ToLocal(t)).ToImmutableHashSet();

            dispatcher.Dispatch(new LoadImportTokensAction
            {
                ImportTokens = activeImportTokens,
                ImportStatesToHandle = action.ImportStatesToHandle
            });
        }

        public ValueTask OnError(API.Clients.Exceptions.ApiException ex, bool wasErrorCodeHandled, LoadImportTokensActionRequest action, IDispatcher dispatcher)
        {
            // Returns at once without dispatching anything, so a failed load leaves the token
            // state as it was.
            return ValueTask.CompletedTask;
        }

        public LoadActiveImportTokensEffect(
            IIndividualProvider individualProvider,
            IAdapter<Models.ImportToken, GrpcModels.ImportToken> adapter,
            TransactionsServiceClient client,
            IApiRequestErrorHandler apiRequestErrorHandler)
        {
            _individualProvider = individualProvider;
            _adapter = adapter;
            _client = client;
            _apiRequestErrorHandler = apiRequestErrorHandler;
        }

        bool IEffect.ShouldReactToAction(object action)
        {
            // Only this request type is accepted, which is what makes the cast in HandleAsync
            // valid.
            return action is LoadImportTokensActionRequest;
        }

        async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
        {
            var request = (LoadImportTokensActionRequest)action;
            try
            {
                await HandleRequestAsync(request, dispatcher);
            }
            catch (API.Clients.Exceptions.ApiException ex)
            {
                await HandleApiErrorAsync(ex, request, dispatcher);
            }
            catch (TaskCanceledException ex)
            {
                // A cancellation whose inner exception is a TimeoutException is reported as 408,
                // and any other cancellation is reported as 499.
                var statusCode = ex.InnerException is TimeoutException ? 408 : 499;
                await HandleApiErrorAsync(
                    new API.Clients.Exceptions.ApiException(ex.Message, statusCode, ex), request, dispatcher);
            }
            catch (HttpRequestException ex)
            {
                // Transport failures are reported with status 500; any other exception type is not
                // caught and propagates from HandleAsync.
                await HandleApiErrorAsync(
                    new API.Clients.Exceptions.ApiException(ex.Message, 500, ex), request, dispatcher);
            }
        }

        private async Task HandleApiErrorAsync(API.Clients.Exceptions.ApiException ex, LoadImportTokensActionRequest action, IDispatcher dispatcher)
        {
            // The shared handler runs first, and its result tells OnError whether the status code
            // was already dealt with.
            var wasErrorCodeHandled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await ((IApiEffect<LoadImportTokensActionRequest>)this).OnError(ex, wasErrorCodeHandled, action, dispatcher);
        }
    }
}
