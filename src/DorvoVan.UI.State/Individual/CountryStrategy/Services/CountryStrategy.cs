/*
 * Picks the label provider whose CountryId equals the given country's Value, falling back to the
 * provider with a null CountryId.
 */
namespace DorvoVan.UI.State.Features.Individual.CountryStrategy.Services;

using Abstractions;
using Settings.Core.Models;
using System.Collections.Generic;
using System.Linq;

public class CountryStrategy : ICountryStrategy
{
    private IEnumerable<ICountryProvider> _providers;

    public CountryStrategy(IEnumerable<ICountryProvider> providers)
    {
        _providers = providers;
    }

    public ICountryProvider Resolve(Country country)
    {
        var provider = _providers.FirstOrDefault(p => p.CountryId == country.Value);

        // First throws InvalidOperationException if no provider has a null CountryId.
        provider ??= _providers.First(p => p.CountryId is null);

        return provider;
    }
}
