/*
 * Defines the actions for creating a user-scoped asset: the request, which carries the asset
 * fields and an awaitable outcome, plus its success and failure actions.
 */
using System.Threading.Tasks;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Features.Global.Assets.Actions.CreateUserScopedAsset;

public record CreateUserScopedAssetAction;
public record CreateUserScopedAssetActionRequest : UserScopedAsset, IActionResult<bool>
{
    /// <summary>
    /// Each request gets its own completion source, though a copy made with `with` shares that same
    /// instance.
    /// </summary>
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
public record CreateUserScopedAssetActionRequestFailed;
