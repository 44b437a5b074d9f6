/*
 * Deletes the current individual's credential tokens through the transactions service. The outcome
 * is reported through the request's TaskCompletionSource, not through a follow-up action. A caller
 * awaits Result to learn whether the deletion succeeded.
 */
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using System.Net.Http;
using DorvoVan.UI.API.Clients.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteAPIKeys;

public class DeleteAPIKeysEffect(
    IIndividualProvider individualProvider,
    TransactionsServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<DeleteAPIKeysActionRequest>
{
    public IApiRequestErrorHandler ApiRequestErrorHandler => apiRequestErrorHandler;

    public async Task HandleRequestAsync(DeleteAPIKeysActionRequest action, IDispatcher dispatcher)
    {
        var individualId = await individualProvider.GetIndividualId();
        
        await client.DeleteIndividualCredentialTokensAsync(individualId);

        // Result is set only after the delete call returns without throwing, so a true value means
        // the service accepted the deletion.
        action.Result.TrySetResult(true);
    }

    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, DeleteAPIKeysActionRequest action, IDispatcher dispatcher)
    {
        // TrySetResult is used, so an attempt to complete Result a second time does not throw if
        // it is already set.
        action.Result.TrySetResult(false);
        
        return ValueTask.CompletedTask;
    }
}
