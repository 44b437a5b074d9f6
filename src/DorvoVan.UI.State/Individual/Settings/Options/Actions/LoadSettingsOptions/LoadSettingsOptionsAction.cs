/*
 * Carries the option lists for the settings screens as sorted, immutable sets. The first four sets
 * have no initializer, so they stay null unless given when the action is built; AllocationMethods
 * starts empty.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using TimeZone = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.TimeZone;

namespace DorvoVan.UI.State.Features.Individual.Settings.Options.Actions.LoadSettingsOptions;

public record LoadSettingsOptionsAction
{
    public ImmutableSortedSet<CalculationMethod> CalculationMethods { get; init; }

    public ImmutableSortedSet<Country> Countries { get; init; }

    public ImmutableSortedSet<FiatCurrency> FiatCurrencies { get; init; }

    public ImmutableSortedSet<TimeZone> TimeZones { get; init; }

    public ImmutableSortedSet<ReallocationMethod> AllocationMethods { get; init; }
        = ImmutableSortedSet<ReallocationMethod>.Empty;
}
