/*
 * Supplies the United Kingdom's labels, matched by CountryId 12: capital gains with gains and
 * losses labels, no short or long term split and no summary text.
 */
namespace DorvoVan.UI.State.Features.Individual.CountryStrategy.Services;

using Abstractions;
using Settings.Core.Models;

public class UnitedKingdomCountryProvider : ICountryProvider
{
    public string Country => "United Kingdom";
    public string ChartCapitalGainsLabel => "Capital Gains";
    public string? CapitalGainsLabel => "Capital Gains";
    public string? CapitalGainsSummaryLabel => null;
    public string? ShortCapitalGainsLabel => null;
    public string? LongCapitalGainsLabel => null;
    public string ProfitsLabel => "Gains";
    public string LossesLabel => "Losses";
    public string TotalCapitalGainsLabel => "Total";
    public int? CountryId => 12;

    /// <summary>
    /// Three badges, rebuilt as a new list on each read so callers can't change one another's copy.
    /// </summary>
    public List<string> CountrySelectionBadges => new()
    {
        "Bed & Breakfast Rule",
        "Same Day Rule",
        "HMRC Capital Gains Summary"
    };
}
