/*
 * Asks to delete API keys. Result completes with true on success and false on an API error.
 */
using DorvoVan.UI.State.Abstractions;
using System.Threading.Tasks;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteAPIKeys;

public record DeleteAPIKeysActionRequest : IActionResult<bool>
{
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
