/*
 * Resolves the current individual's id by preferring the id already held in the Fluxor individual
 * state and falling back to the authentication claims when that state has not been filled yet.
 */
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using Fluxor;
using Microsoft.AspNetCore.Components.Authorization;

namespace DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;

public class IndividualProvider(IState<IndividualState> individualState, IAccountTypeIdentityResolver<DorvoVan.UI.Infrastructure.Security.Common.UserType.Individual> individualResolver, IHostAuthenticationStateProvider authenticationStateProvider) : IIndividualProvider
{
    private readonly IState<IndividualState> _individualState = individualState;
    private readonly IAccountTypeIdentityResolver<DorvoVan.UI.Infrastructure.Security.Common.UserType.Individual> _individualResolver = individualResolver;
    private readonly IHostAuthenticationStateProvider _authenticationStateProvider = authenticationStateProvider;

    public async Task<Guid> GetIndividualId()
    {
        Guid individualId;
        // Guid.Empty means the id is not in state yet, because neither the default constructor nor
        // IndividualState.Empty sets IndividualId.
        if (_individualState.Value.IndividualId.Equals(Guid.Empty))
        {
            AuthenticationState authenticationState = await _authenticationStateProvider.GetAuthenticationStateAsync();
            // The principal's claims are copied into a list and handed to the resolver, which
            // extracts the id for the Individual user type.
            individualId = _individualResolver.GetId(authenticationState.User.Claims.ToList());
        }
        else
        {
            individualId = _individualState.Value.IndividualId;
        }

        return individualId;
    }
}
