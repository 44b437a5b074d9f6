namespace DorvoVan.UI.State.Features.Agent.Core.Actions.UpdateAgentName;

/// <summary>
/// Carries the agent's names as the server saved them into the store.
/// </summary>
public record UpdateAgentNameAction
{
    public string FirstName { get; init; } = string.Empty;
    public string LastName { get; init; } = string.Empty;
}
