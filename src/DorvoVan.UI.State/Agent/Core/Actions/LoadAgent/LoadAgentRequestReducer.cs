/*
 * Marks AgentState as Loading as soon as a load request is dispatched, before the effect fetches
 * anything. All other fields keep their values.
 */
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Agent.Core.Actions.LoadAgent;

public class LoadAgentRequestReducer : Reducer<AgentState, LoadAgentRequestAction>
{
    public override AgentState Reduce(AgentState state, LoadAgentRequestAction requestAction)
        => state with { LoadingValue = LoadingValue.Loading };
}
