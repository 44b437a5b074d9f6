/*
 * Holds a country's default calculation method and fiat currency, plus its allowed calculation
 * methods kept sorted by CalculationMethod.Value.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
public record DefaultSetting
{
    public int CountryId { get; init; }
    public CalculationMethod CalculationMethod { get; init; }
    public FiatCurrency FiatCurrency { get; init; }
    public ImmutableSortedSet<CalculationMethod> AllowedValues { get; init; }

    public DefaultSetting() 
    {
        // Starting empty rather than null lets callers enumerate the set without a null check.
        AllowedValues = ImmutableSortedSet<CalculationMethod>.Empty;
    }
}
