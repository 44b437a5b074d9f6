namespace DorvoVan.UI.State.Features.Global.Assets.Actions.EditUserScopedAsset;

/// <summary>
/// Action fired when the <see cref="EditUserScopedAssetActionRequest"/> is unsuccessful
/// </summary>
public record EditUserScopedAssetActionRequestFailed;
