/*
 * Sends the platforms picked during onboarding to the transactions service so that accounts are
 * created for them. The action carries the selected platform ids. The effect copies them into a
 * list and stops if the list is empty. Otherwise it builds a CreateAccountsCommand, looks up the
 * current individual's id and posts the command for that individual.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SavePlatformsStep;

public record SavePlatformsStepAction
{
    public IImmutableSet<int> SelectedPlatforms { get; init; }
}

public class SavePlatformsStepEffect : IApiEffect<SavePlatformsStepAction>
{
    private readonly IIndividualProvider _individualProvider;
    private readonly TransactionsServiceClient _client;
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public async Task HandleRequestAsync(SavePlatformsStepAction action, IDispatcher dispatcher)
    {
        // Copies the set's ids into a new list for the command's Platforms. SelectedPlatforms must
        // be non-null, because Select throws on a null source.
        var ids = action.SelectedPlatforms.Select(p => p).ToList();

        // An empty selection returns here, before the individual id is fetched, so no request is
        // sent.
        if (!ids.Any()) return;
        
        var command = new CreateAccountsCommand
        {
            Platforms = ids
        };
        
        var individualId = await _individualProvider.GetIndividualId();
        
        // An API error from this call goes to the error handler through IApiEffect's HandleAsync.
        await _client.CreateAccountsAsync(individualId, command);
    }

    public SavePlatformsStepEffect(
        IIndividualProvider individualProvider, 
        TransactionsServiceClient client,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _individualProvider = individualProvider;
        _client = client;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
}
