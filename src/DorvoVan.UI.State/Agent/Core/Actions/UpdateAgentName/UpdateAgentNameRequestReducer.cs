/*
 * Writes the names confirmed by the update effect into AgentState. AgentId and LoadingValue stay
 * unchanged.
 */
using DorvoVan.UI.State.Features.Agent.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Agent.Core.Actions.UpdateAgentName;

public class UpdateAgentNameRequestReducer : Reducer<AgentState, UpdateAgentNameAction>
{
    public override AgentState Reduce(AgentState state, UpdateAgentNameAction action)
        => state with
        {
            FirstName = action.FirstName,
            LastName = action.LastName
        };
}
