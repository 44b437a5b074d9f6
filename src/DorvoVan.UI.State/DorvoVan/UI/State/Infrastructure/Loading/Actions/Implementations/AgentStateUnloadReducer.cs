/*
 * Makes UnloadStateAction<AgentState> reduce AgentState to the result of its Unload method.
 */
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class AgentStateUnloadReducer : UnloadStateReducer<AgentState>
{
}
