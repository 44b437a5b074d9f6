/*
 * Supplies the fallback labels for any country without its own provider: capital gains are called
 * profits and losses, with a summary sentence and no badges.
 */
using System.Collections.Generic;

namespace DorvoVan.UI.State.Features.Individual.CountryStrategy.Services;

using Abstractions;

public class DefaultCountryProvider : ICountryProvider
{
    public string? Country => null;
    public string ChartCapitalGainsLabel => "Net Profits";
    public string? CapitalGainsLabel => "Profits & Losses (P&L)";
    public string? CapitalGainsSummaryLabel => "This includes the profits and losses from your crypto trades and disposals.";
    public string? ShortCapitalGainsLabel => null;
    public string? LongCapitalGainsLabel => null;
    public string ProfitsLabel => "Profits";
    public string LossesLabel => "Losses";
    public string TotalCapitalGainsLabel => "Total";
    /// <summary>
    /// A null CountryId is what CountryStrategy.Resolve looks for when no provider matches the
    /// country.
    /// </summary>
    public int? CountryId => null;

    public List<string> CountrySelectionBadges => new();
}
