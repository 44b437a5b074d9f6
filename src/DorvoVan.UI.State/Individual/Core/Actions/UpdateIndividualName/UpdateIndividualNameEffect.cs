/*
 * Handles a rename request by sending the new first and last name to the user service for the
 * given id. On success it dispatches the names returned by the service, so the store holds the
 * server's values, and then completes the request's result with true. On an API error it completes
 * the result with false and dispatches nothing.
 */
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Infrastructure.Effects;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.UpdateIndividualName;

public class UpdateIndividualNameEffect : IApiEffect<UpdateIndividualNameActionRequest>
{
    private readonly UserServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public async Task HandleRequestAsync(
        UpdateIndividualNameActionRequest action, 
        IDispatcher dispatcher)
    {
        var name = new EditIndividualCommand
        {
            FirstName = action.FirstName,
            LastName = action.LastName
        };

        var response = await _client
            .EditIndividualAsync(action.Id, name);

        dispatcher.Dispatch(new UpdateIndividualNameAction
        {
            FirstName = response.FirstName,
            LastName = response.LastName
        });
        
        // Completion comes after the dispatch, so an awaiting caller resumes once the rename
        // action has been dispatched.
        action.Result?.TrySetResult(true);
    }

    /// <summary>
    /// The exception and the handled flag are not looked at; any API error simply yields false.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandler, UpdateIndividualNameActionRequest action, IDispatcher dispatcher)
    {
        action.Result?.TrySetResult(false);
        return ValueTask.CompletedTask;
    }

    public UpdateIndividualNameEffect(UserServiceClient client , IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
}
