/*
 * Holds the signed-in agent's id, first and last name and load status in an immutable record.
 * Reducers replace the record through with-expressions.
 */
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Agent.Core.Store;

public record AgentState : ILoadable<AgentState>
{
    public Guid AgentId { get; init; }
    public string FirstName { get; init; } = string.Empty;
    public string LastName { get; init; } = string.Empty;
    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    /// Unloading resets every field to the Empty values, with LoadingValue set to Unloaded.
    /// </summary>
    public AgentState Unload() => Empty;
    
    public static AgentState Empty => new()
    {
        AgentId = Guid.Empty,
        FirstName = string.Empty,
        LastName = string.Empty,
        LoadingValue = LoadingValue.Unloaded
    };

    /// <summary>
    /// Empty parts are skipped. FirstName "Jo" with an empty LastName gives "Jo" with no trailing
    /// space, and two empty names give an empty string.
    /// </summary>
    public string FullName
        => string.Join(" ", new[] { FirstName, LastName }.Where(s => !string.IsNullOrEmpty(s)));
    
    /// <summary>
    /// Initials are derived from FullName, split on spaces.
    /// </summary>
    public string Initials => FullName.GetInitials(propertySeparator: " ");
}
