/*
 * Requests chart data for one time period, defaulting to a year.
 */
using DorvoVan.UI.State.Features.Individual.Portfolio.Enums;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadChartData;

public record LoadChartDataRequestAction(TimePeriod TimePeriod = TimePeriod.Year);
