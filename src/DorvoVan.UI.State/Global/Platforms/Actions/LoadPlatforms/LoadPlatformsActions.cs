/*
 * Defines the payload that carries loaded platforms, keyed by integer id, together with their
 * import methods, and the request marker that a loading mechanism handles for the platforms state.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;

namespace DorvoVan.UI.State.Features.Global.Platforms.Actions.LoadPlatforms;

public record LoadPlatformsAction
{
	/// <summary>
	/// Both collections default to empty, never null.
	/// </summary>
	public IImmutableDictionary<int, Platform> Platforms { get; init; } 
		= ImmutableDictionary<int, Platform>.Empty;

	public IImmutableSet<PlatformImportMethod> ImportMethods { get; init; } 
		= ImmutableHashSet<PlatformImportMethod>.Empty;
}

public record LoadPlatformsActionRequest : ILoadAction<PlatformsState>;
