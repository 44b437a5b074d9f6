/*
 * Request to load user-scoped assets; Silent skips the loading indicator.
 */
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets;

public record LoadUserScopedAssetsActionRequest
{
    public bool Silent { get; init; }
}
