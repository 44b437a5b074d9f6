/*
 * Describes a country with its default settings, ordered by Value so that a country with Value 0
 * comes first among countries with non-negative values.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

using DorvoVan.UI.State.Abstractions;

public record Country : IDisplayable, IComparable<Country>
{
    public int Value { get; init; }
    public string Name { get; init; }
    public string Description { get; init; }
    public string IconUrl { get; init; }
    public DefaultSetting DefaultSetting { get; init; }

    public int CompareTo(Country? other)
    {
        if (other is null)
        {
            return 1;
        }

        // Default country should always be first
        if (other.Value == 0)
        {
            return Value == 0 ? 0 : 1;
        }

        return Value.CompareTo(other.Value);
    }

    public Country()
    {
        Description = string.Empty;
    }
}
