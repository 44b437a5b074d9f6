/*
 * Holds platform search results for the store. It starts in the Loading state with an empty
 * platform list, and Unload returns that same fresh default.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Global.Platforms.Store;

public record PlatformSearchState : ILoadable<PlatformSearchState>
{
    public PlatformSearchState Unload() => new();
    
    public LoadingValue LoadingValue { get; init; } = LoadingValue.Loading;

    public IImmutableList<Platform> Platforms { get; init; } = ImmutableList<Platform>.Empty;
}
