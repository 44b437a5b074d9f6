/*
 * Payload-free signal that an asset load request failed.
 */
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;

public record LoadAssetsActionRequestFailed;
