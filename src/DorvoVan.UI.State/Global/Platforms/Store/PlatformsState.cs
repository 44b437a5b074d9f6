/*
 * Holds platforms keyed by id, the shared set of import methods and a loading marker, all as
 * immutable state. Unload swaps in a freshly built empty state.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Global.Platforms.Store;

public record PlatformsState : ILoadable<PlatformsState>
{
    public IImmutableDictionary<int, Platform> Platforms { get; init; } = ImmutableDictionary<int, Platform>.Empty;

    public IImmutableSet<PlatformImportMethod> ImportMethods { get; init; } = ImmutableHashSet<PlatformImportMethod>.Empty;
    
    public LoadingValue LoadingValue { get; init; } = LoadingValue.Unloaded;

    public PlatformsState Unload()
    {
        return Empty;
    }
    
    public static PlatformsState Empty
        => new PlatformsState
        {
            LoadingValue = LoadingValue.Unloaded,
            Platforms = ImmutableDictionary<int, Platform>.Empty,
            ImportMethods = ImmutableHashSet<PlatformImportMethod>.Empty
        };
    
    /// <summary>
    /// Keeps the import methods whose type the platform lists and puts the highest type first, so
    /// types 1, 3, 2 come out as 3, 2, 1. The query is lazy, so an id missing from Platforms fails
    /// only when the result is enumerated.
    /// </summary>
    public IEnumerable<PlatformImportMethod> SortedPlatformImportMethods(int id)
        => ImportMethods.Where(method => Platforms[id].ImportMethodTypes.Contains(method.ImportMethodType))
            .OrderBy(x => x.ImportMethodType)
            .Reverse();
}
