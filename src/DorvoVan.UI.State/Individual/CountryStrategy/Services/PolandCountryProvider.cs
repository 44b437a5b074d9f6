/*
 * Supplies Poland's labels, matched by CountryId 20: capital gains with separate gains and losses
 * labels, no short or long term split, no summary text and an empty badge list.
 */
namespace DorvoVan.UI.State.Features.Individual.CountryStrategy.Services;

using Abstractions;
using Settings.Core.Models;

public class PolandCountryProvider : ICountryProvider
{
    public string Country => "Poland";
    public string ChartCapitalGainsLabel => "Capital Gains";
    public string? CapitalGainsLabel => "Capital Gains";
    public string? CapitalGainsSummaryLabel => null;
    public string? ShortCapitalGainsLabel => null;
    public string? LongCapitalGainsLabel => null;
    public string ProfitsLabel => "Gains";
    public string LossesLabel => "Losses";
    public string TotalCapitalGainsLabel => "Total";
    public int? CountryId => 20;

    public List<string> CountrySelectionBadges => new();
}
