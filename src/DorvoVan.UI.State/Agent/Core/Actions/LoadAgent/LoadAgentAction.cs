/*
 * Carries the agent id and names fetched by the load effect to its reducer.
 */
namespace DorvoVan.UI.State.Features.Agent.Core.Actions.LoadAgent;

public record LoadAgentAction
{
    public Guid AgentId { get; init; }
    public string FirstName { get; init; } = string.Empty;
    public string LastName { get; init; } = string.Empty;
}
