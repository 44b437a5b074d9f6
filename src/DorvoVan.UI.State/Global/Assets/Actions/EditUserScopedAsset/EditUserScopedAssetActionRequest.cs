using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.EditUserScopedAsset;

/// <summary>
/// Action fired anytime a user adds, edits and deletes a user scoped asset.
/// </summary>
public record EditUserScopedAssetActionRequest : UserScopedAsset
{
    /// <summary>
    /// Empty TaskCompletionSource to track when the request is completed.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
