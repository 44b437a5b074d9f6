/*
 * Supplies Canada's labels, matched by CountryId 3: one capital gains figure shown as gains,
 * losses and total, with no short or long term split and no summary text.
 */
namespace DorvoVan.UI.State.Features.Individual.CountryStrategy.Services;

using Abstractions;
using Settings.Core.Models;

public class CanadaCountryProvider : ICountryProvider
{
    public string Country => "Canada";
    public string ChartCapitalGainsLabel => "Capital Gains";
    public string? CapitalGainsLabel => "Capital Gains";
    public string? CapitalGainsSummaryLabel => null;
    public string? ShortCapitalGainsLabel => null;
    public string? LongCapitalGainsLabel => null;
    public string ProfitsLabel => "Gains";
    public string LossesLabel => "Losses";
    public string TotalCapitalGainsLabel => "Total";
    public int? CountryId => 3;

    /// <summary>
    /// Built fresh on each read, so changes by one caller never reach another.
    /// </summary>
    public List<string> CountrySelectionBadges => new()
    {
        "Adjusted Cost Basis",
        "CRA Schedule 3",
        "Income Tax and Benefit Return"
    };
}
