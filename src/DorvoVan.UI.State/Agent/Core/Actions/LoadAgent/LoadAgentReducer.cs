/*
 * Copies the fetched agent id and names into AgentState and marks it Loaded. This completes the
 * Loading state set when the request was dispatched.
 */
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Agent.Core.Actions.LoadAgent;

public class LoadAgentReducer : Reducer<AgentState, LoadAgentAction>
{
    public override AgentState Reduce(AgentState state, LoadAgentAction action)
        => state with
        {
            AgentId = action.AgentId,
            FirstName = action.FirstName,
            LastName = action.LastName,
            LoadingValue = LoadingValue.Loaded
        };
}
