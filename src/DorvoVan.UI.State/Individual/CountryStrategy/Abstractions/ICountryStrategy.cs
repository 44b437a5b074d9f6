/*
 * Maps a settings Country model to its ICountryProvider.
 */
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.CountryStrategy.Abstractions;

public interface ICountryStrategy
{
    ICountryProvider Resolve(Country country);
}
