/*
 * Registers the Fluxor feature "Agent - Core", whose state starts as AgentState.Empty.
 */
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Features.Agent.Core.Store;

public class AgentFeature : Feature<AgentState>
{
    public override string GetName() => "Agent - Core";
    protected override AgentState GetInitialState() => AgentState.Empty;
}
