/*
 * Chart state for the portfolio view. The selected period defaults to Year, and cost basis and
 * market value track separate loading states so they can arrive independently.
 */
using DorvoVan.UI.Common.Charts.DataSets;
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Models;

public record ChartValues
{
    public Data Data { get; init; }

    public TimePeriod SelectedTimePeriod { get; init; } = TimePeriod.Year;

    public LoadingValue CostBasisLoadingValue { get; init; }

    public LoadingValue MarketValueLoadingValue { get; init; }
}
