/*
 * Empty action dispatched when looking up an agent by email fails.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectAgent;

[ExcludeFromCodeCoverage]
public record SelectAgentActionRequestFailed
{
}
