/*
 * Supplies Australia's labels, matched by CountryId 2: capital gains split into short and long
 * term, with no summary, profit or loss labels.
 */
namespace DorvoVan.UI.State.Features.Individual.CountryStrategy.Services;

using Abstractions;
using Settings.Core.Models;

public class AustraliaCountryProvider : ICountryProvider
{
    public string Country => "Australia";
    public string ChartCapitalGainsLabel => "Capital Gains";
    public string? CapitalGainsSummaryLabel => null;
    public string CapitalGainsLabel => "Capital Gains";
    public string? ShortCapitalGainsLabel => "Short Term";
    public string? LongCapitalGainsLabel => "Long Term";
    public string TotalCapitalGainsLabel => "Total";
    public string? ProfitsLabel => null;
    public string? LossesLabel => null;
    public int? CountryId => 2;

    /// <summary>
    /// A new list is built on every read, so a caller changing it affects no other caller.
    /// </summary>
    public List<string> CountrySelectionBadges => new()
    {
        "ATO Tax Return Form",
    };
}
