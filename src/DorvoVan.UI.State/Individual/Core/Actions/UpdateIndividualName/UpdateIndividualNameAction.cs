namespace DorvoVan.UI.State.Features.Individual.Core.Actions.UpdateIndividualName;

/// <summary>
/// Carries the individual's names as the server saved them into the store.
/// </summary>
public record UpdateIndividualNameAction
{
    public string FirstName { get; init; } = string.Empty;
    public string LastName { get; init; } = string.Empty;
}
