/*
 * Record of a keyed, ordered schema token; only ExpectedLength can change after construction.
 */
namespace DorvoVan.UI.State.Features.Global.Assets.Models;

public record CredentialSchemaToken
{
    public Guid Id { get; init; }

    public string DisplayName { get; init; } = default!;

    public string Key { get; init; } = default!;

    public int Order { get; init; }

    public int? ExpectedLength { get; set; }
}
