/*
 * Asks for AgentState to be loaded. Its ClaimList parameter is linked to UserState.ClaimList by
 * the DependsOn attribute, and the dependency handler fills it from the user state.
 */
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;

namespace DorvoVan.UI.State.Features.Agent.Core.Actions.LoadAgent;

public record LoadAgentRequestAction(
    [DependsOn(nameof(UserState.ClaimList))] ClaimList ClaimList)
    : ILoadAction<AgentState>;
