/*
 * Empty marker action dispatched when loading user-scoped assets fails.
 */
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets;

public record LoadUserScopedAssetsActionRequestFailed;
