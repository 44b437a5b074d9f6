/*
 * Request to rename an individual: it carries the id and new names, plus an optional completion
 * source that the handling effect completes with true on success or false on an API error.
 */
using DorvoVan.UI.State.Abstractions;
using JetBrains.Annotations;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.UpdateIndividualName;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public record UpdateIndividualNameActionRequest
    : IActionResult<bool>
{
    public required Guid Id { get; init; }
    
    public required string FirstName { get; init; }
    
    public required string LastName { get; init; }

    /// <summary>
    /// Left null when the caller does not need to await the outcome; every completion of it in the
    /// effect uses TrySetResult.
    /// </summary>
    public TaskCompletionSource<bool>? Result { get; init; }
}
