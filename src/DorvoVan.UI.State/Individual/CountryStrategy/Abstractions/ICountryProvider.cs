/*
 * Country-specific display values: the country name, labels for capital gains, profits and losses,
 * an optional country id, and badges shown in country selection.
 */
namespace DorvoVan.UI.State.Features.Individual.CountryStrategy.Abstractions;

public interface ICountryProvider
{
    string Country { get; }
    string ChartCapitalGainsLabel { get; }
    string CapitalGainsLabel { get; }
    string CapitalGainsSummaryLabel { get; }
    string ShortCapitalGainsLabel { get; }
    string LongCapitalGainsLabel { get; }
    string ProfitsLabel { get; }
    string LossesLabel { get; }
    string TotalCapitalGainsLabel { get; }
    /// <summary>
    /// Nullable, so a provider may supply no country id.
    /// </summary>
    int? CountryId { get; }
    List<string> CountrySelectionBadges { get; }
}
