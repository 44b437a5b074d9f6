/*
 * Loads the signed-in individual for a load request: the id comes from the claims in the user
 * state, the profile and its experiment entries are fetched in turn from the user service, and
 * each is mapped through its adapter. The results are dispatched as one LoadIndividualAction, so
 * reducers see profile and experiments together. The constructor only stores its dependencies, and
 * API errors are left to the exposed error handler, since this class defines no OnError.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Effects;
using UserState = DorvoVan.UI.State.Features.User.Core.Store.UserState;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.LoadIndividual;

using Individual = DorvoVan.UI.API.Clients.UserService.Individual;

public class LoadIndividualEffect : IApiEffect<LoadIndividualRequestAction>
{
    private readonly IState<UserState> _userState;
    private readonly IAccountTypeIdentityResolver<DorvoVan.UI.Infrastructure.Security.Common.UserType.Individual> _typeIdentityResolver;
    private readonly UserServiceClient _client;
    private readonly IAdapter<Models.IndividualSettings, Individual> _adapter;
    private readonly IAdapter<Experiment, ExperimentEntry> _experimentAdapter;
    
    private IApiRequestErrorHandler _apiRequestErrorHandler;
    public IApiRequestErrorHandler ApiRequestErrorHandler => _apiRequestErrorHandler;

    public async Task HandleRequestAsync(LoadIndividualRequestAction action, IDispatcher dispatcher)
    {
        // The id is taken from the current user state's claims, not from the request action's own
        // ClaimList.
        var id = _typeIdentityResolver.GetId(_userState.Value.Claims);
        var response = await _client.GetIndividualAsync(id);
        // This call starts only after the profile call has completed; if either call throws,
        // nothing is dispatched.
        var experiments = await _client.GetExperimentsAsync(
            id);

        // Each experiment entry is mapped one by one; an empty remote list gives an empty
        // immutable list, not null.
        dispatcher.Dispatch(new LoadIndividualAction
        {
            Individual = _adapter.ToLocal(response),
            Experiments = experiments.Select(e => _experimentAdapter.ToLocal(e)).ToImmutableList()
        });
    }

    public LoadIndividualEffect(
        IState<UserState> userState,
        IAccountTypeIdentityResolver<DorvoVan.UI.Infrastructure.Security.Common.UserType.Individual> typeIdentityResolver,
        UserServiceClient client,
        IAdapter<Models.IndividualSettings, Individual> adapter,
        IAdapter<Experiment, ExperimentEntry> experimentAdapter,
        IApiRequestErrorHandler apiRequestErrorHandler)
    {
        _userState = userState;
        _typeIdentityResolver = typeIdentityResolver;
        _client = client;
        _adapter = adapter;
        _experimentAdapter = experimentAdapter;
        _apiRequestErrorHandler = apiRequestErrorHandler;
    }
}
