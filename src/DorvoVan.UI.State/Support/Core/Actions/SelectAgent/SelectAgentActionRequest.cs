/*
 * Action that asks for the agent with the given email address to be selected.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectAgent;

[ExcludeFromCodeCoverage]
public record SelectAgentActionRequest
{
    #region Properties

    public string EmailAddress { get; init; }

    #endregion
}
