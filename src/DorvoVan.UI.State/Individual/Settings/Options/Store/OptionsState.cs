/*
 * Holds the loaded settings choice lists together with their loading status. Every set starts
 * empty, so readers never see null. Unload resets the whole record to Empty.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using TimeZone = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.TimeZone;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Options.Store;

public record OptionsState : ILoadable<OptionsState>
{
    /// <summary>
    /// Being expression-bodied, this builds a new record on each access. ReallocationMethods is not
    /// listed here but still starts empty through its own initializer.
    /// </summary>
    public static OptionsState Empty => new()
    {
        CalculationMethods = ImmutableSortedSet<CalculationMethod>.Empty,
        Countries = ImmutableSortedSet<Country>.Empty,
        FiatCurrencies = ImmutableSortedSet<FiatCurrency>.Empty,
        TimeZones = ImmutableSortedSet<TimeZone>.Empty,
        LoadingValue = LoadingValue.Unloaded,
    };

    public ImmutableSortedSet<CalculationMethod> CalculationMethods { get; init; }
        = ImmutableSortedSet<CalculationMethod>.Empty;

    public ImmutableSortedSet<Country> Countries { get; init; } = ImmutableSortedSet<Country>.Empty;

    public ImmutableSortedSet<FiatCurrency> FiatCurrencies { get; init; }
        = ImmutableSortedSet<FiatCurrency>.Empty;

    public ImmutableSortedSet<TimeZone> TimeZones { get; init; } = ImmutableSortedSet<TimeZone>.Empty;

    public ImmutableSortedSet<ReallocationMethod> ReallocationMethods { get; init; }
        = ImmutableSortedSet<ReallocationMethod>.Empty;

    public LoadingValue LoadingValue { get; init; }

    /// <summary>
    /// Throws away every loaded set and puts LoadingValue back to Unloaded.
    /// </summary>
    public OptionsState Unload() => Empty;
}
