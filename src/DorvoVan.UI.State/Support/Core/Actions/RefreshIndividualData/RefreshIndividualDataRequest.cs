/*
 * An action whose Result lets the dispatching code await whether the data refresh succeeded.
 */
using DorvoVan.UI.State.Abstractions;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.RefreshIndividualData;

public record RefreshIndividualDataRequest : IActionResult<bool>
{
    /// <summary>
    /// Each request gets its own completion source unless an initializer supplies one.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
