/*
 * Asset data tied to an individual, with creation and update timestamps and a version number.
 */
namespace DorvoVan.UI.State.Features.Global.Assets.Models;

public record UserScopedAsset : AssetBase
{
    public Guid IndividualId { get; init; }

    public DateTimeOffset Created { get; init; }

    public DateTimeOffset Updated { get; init; }

    public int Version { get; init; }
}
