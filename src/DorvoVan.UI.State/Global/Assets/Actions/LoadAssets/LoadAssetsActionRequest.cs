/*
 * Describes an asset load request by result limit, text query, rank filter, id set and fiat flag,
 * plus an optional completion source.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using Asset = DorvoVan.UI.State.Features.Global.Assets.Models.Asset;

namespace DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;

public record LoadAssetsActionRequest
{
	/// <summary>
	/// Defaults to 100 when the initializer leaves it unset.
	/// </summary>
	public int Limit { get; init; } = 100;

	public string? Query { get; init; }

	public RankFilter? Ranked { get; init; }

	public IImmutableSet<string> AssetIds { get; init; } = ImmutableHashSet<string>.Empty;

	public bool? IsFiat { get; init; }

	/// <summary>
	/// Optional, typed to the loaded asset collection, for a caller that awaits the load.
	/// </summary>
	public TaskCompletionSource<IReadOnlyCollection<Asset>>? Result { get; init; }
}
