/*
 * Immutable record holding a campaign's id, name and description.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Models;

public record Campaign
{
    public int Id { get; init; }

    public string Name { get; init; } = null!;

    public string Description { get; init; } = null!;
}
