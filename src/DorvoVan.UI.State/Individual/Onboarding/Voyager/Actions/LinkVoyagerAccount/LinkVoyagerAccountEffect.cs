/*
 * Links a Voyager account and starts its transaction import when a LinkVoyagerAccountActionRequest
 * is dispatched. Last4 and ZipCode must parse as integers and then pass the importer service's
 * auth check; otherwise the failure action is dispatched and the caller's task gets false. If the
 * request has no account id, a platform account is created and its id stored through
 * StoreVoyagerAccountIdAction. An import token is then created for that account and passed to the
 * Voyager import call. Errors are mapped to ApiException, sent to the shared handler and finished
 * in OnError.
 */
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SetImportRouteQueryParam;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.StoreVoyagerAccountId;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.LinkVoyagerAccount;

public class LinkVoyagerAccountEffect(
    IIndividualProvider individualProvider,
    IPartnerStrategy partnerStrategy,
    ApiImporterServiceClient apiClient,
    TransactionsServiceClient txClient,
    IApiRequestErrorHandler apiRequestErrorHandler) : IApiEffect<LinkVoyagerAccountActionRequest>
{
    private IApiRequestErrorHandler _apiRequestErrorHandler = apiRequestErrorHandler;

    public async Task HandleRequestAsync(LinkVoyagerAccountActionRequest action, IDispatcher dispatcher)
    {
        // int.TryParse only checks for numeric text: "0123" and "-5" pass, while "12a4", an empty
        // string or null fail. The length of either value is never checked.
        if (!int.TryParse(action.Last4, out _) || !int.TryParse(action.ZipCode, out _))
        {
            dispatcher.Dispatch(new LinkVoyagerAccountRequestFailed());
            action.Result?.TrySetResult(false);
            return;
        }

        var individualId = await individualProvider.GetIndividualId();
        // If the partner returns no platform id, this line throws, and the general catch faults
        // the caller's task.
        var voyagerPlatformId = partnerStrategy.Resolve("voyager").PartnerPlatformId()!.Value;

        // A false auth result ends the attempt the same way as invalid input, before any account
        // or token is created.
        var valid = await apiClient.GetVoyagerAuthStatusAsync(individualId, action.Last4, action.ZipCode);

        if (!valid)
        {
            dispatcher.Dispatch(new LinkVoyagerAccountRequestFailed());
            action.Result?.TrySetResult(false);
            return;
        }

        CryptoPlatformAccountDTO? created = null;

        // A new account is created only when the request has no account id, and the new id is
        // dispatched so it is kept in state.
        if (action.VoyagerAccountId is null)
        {
            created = await txClient.CreateAccountAsync(individualId, new CreateAccountCommand
            {
                PlatformId = voyagerPlatformId
            });

            dispatcher.Dispatch(new StoreVoyagerAccountIdAction
            {
                VoyagerAccountId = created.Id
            });
        }

        // Uses the new account's id if one was just created, otherwise the supplied id. The !
        // holds because one of these two is always set.
        var accountId = created?.Id ?? action.VoyagerAccountId!.Value;

        // The token has to exist before the import call, because that call takes its id.
        var importToken = await txClient.CreateImportTokenAsync(individualId, new CreateImportTokenCommand
        {
            PlatformAccountId = accountId,
            ImportMethod = ImportMethod.Voyager
        });

        await apiClient.ImportVoyagerAsync(individualId, importToken.Id, accountId, new InitializeVoyagerImportCommand
        {
            LastPhoneDigits = action.Last4,
            ZipCode = action.ZipCode
        });

        // Passes the account id as text to the import route, then dispatches
        // LinkVoyagerAccountAction to mark onboarding complete before the caller's task gets true.
        dispatcher.Dispatch(new SetImportRouteQueryParamAction { AccountId = accountId.ToString() });
        dispatcher.Dispatch(new LinkVoyagerAccountAction());

        action.Result?.TrySetResult(true);
    }

    /// <summary>
    /// wasErrorCodeHandled is not used, so every error shows the error message and completes the
    /// task with false.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LinkVoyagerAccountActionRequest action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(new LinkVoyagerAccountRequestFailed());
        action.Result?.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    bool IEffect.ShouldReactToAction(object action) => action is LinkVoyagerAccountActionRequest;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LinkVoyagerAccountActionRequest)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (LinkVoyagerAccountActionRequest)action, dispatcher);
        }
        catch (TaskCanceledException canceled)
        {
            // A timeout-caused cancellation becomes 408, any other cancellation 499, and an HTTP
            // failure 500, so the handler always receives one ApiException shape.
            var statusCode = canceled.InnerException is TimeoutException ? 408 : 499;
            var ex = new ApiException(canceled.Message, statusCode, canceled);
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (LinkVoyagerAccountActionRequest)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            var ex = new ApiException(requestException.Message, 500, requestException);
            var handled = await _apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (LinkVoyagerAccountActionRequest)action, dispatcher);
        }
        catch (Exception e)
        {
            ((LinkVoyagerAccountActionRequest)action).Result?.TrySetException(e);
            // Any other exception faults the caller's task and then propagates.
            throw;
        }
    }
}
