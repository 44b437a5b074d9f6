namespace DorvoVan.UI.State.Features.Global.Assets.Actions.EditUserScopedAsset;

/// <summary>
/// Public API response from the backend when a user scoped asset is updated
/// </summary>
public record EditUserScopedAssetAction;
